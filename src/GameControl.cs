/*
 * Sets up and runs a game: Start reads the saved school from Data/school.json, builds the event
 * manager, registers one handler per event name and schedules the triggers on the school's
 * calendar. Each Update then either waits on the open event, opens the next queued one, or, when
 * nothing is open or waiting, advances the school one month, which runs that month's triggers.
 * Start must run before the first Update.
 */
using System;
using System.IO;

using Newtonsoft.Json;
using UnityEngine;

using HeadMaster.Base;
using HeadMaster.Data;
using HeadMaster.Event;

namespace HeadMaster
{
    /// <summary>
    /// The script the engine calls: Start loads the new game and joins the handlers and triggers;
    /// each Update opens the next event, or moves the school one turn on when none is left.
    /// </summary>
    public class GameControl : MonoBehaviour
    {
        public GameObject _popup_panel;
        public GameObject _course_panel;
        public GameObject _score_panel;

        private SchoolInfo _school_info;
        private EventManager _event_manager;

        public void Start()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Data", "school.json");
            this._school_info = JsonConvert.DeserializeObject<SchoolInfo>(File.ReadAllText(path));
            this._event_manager = new EventManager();
            // ScoreControl.Show reads the school's scores through this field, so it is set before
            // any handler can open the score panel.
            this._score_panel.GetComponent<ScoreControl>()._school_info = this._school_info;

            GameObject panel = this._popup_panel;
            SchoolInfo school = this._school_info;
            EventManager manager = this._event_manager;
            // EventManager.Update looks handlers up by the event's name, so each name raised must
            // be registered here; an unknown name throws KeyNotFoundException, and a repeated name
            // replaces the earlier handler.
            manager.AddHandler("FirstTeachStart", new FirstTeachStartHandler(panel, school, manager, this._course_panel));
            manager.AddHandler("FirstTeachStop", new FirstTeachStopHandler(panel, school, manager, this._score_panel));
            manager.AddHandler("SecondTeachStart", new SecondTeachStartHandler(panel, school, manager, this._course_panel));
            manager.AddHandler("SecondTeachStop", new SecondTeachStopHandler(panel, school, manager, this._score_panel));
            manager.AddHandler("FirstTransferIn", new FirstTransferInHandler(panel, school, manager));
            manager.AddHandler("FirstTransferOut", new FirstTransferOutHandler(panel, school, manager));
            manager.AddHandler("StudyUpWork", new StudyUpWorkHandler(panel, school, manager));
            manager.AddHandler("StudyDownWork", new StudyDownWorkHandler(panel, school, manager));
            manager.AddHandler("InLoveWork", new InLoveWorkHandler(panel, school, manager));
            manager.AddHandler("CutClassWork", new CutClassWorkHandler(panel, school, manager));
            manager.AddHandler("DoFight1Work", new DoFight1WorkHandler(panel, school, manager));
            manager.AddHandler("DoFight2Work", new DoFight2WorkHandler(panel, school, manager));
            manager.AddHandler("SpringSportsAsk", new SportsAskHandler(panel, school, manager, "SpringSportsAsk"));
            manager.AddHandler("SpringSportsHold", new SportsHoldHandler(panel, school, manager, "SpringSportsHold"));
            manager.AddHandler("AutumnSportsAsk", new SportsAskHandler(panel, school, manager, "AutumnSportsAsk"));
            manager.AddHandler("AutumnSportsHold", new SportsHoldHandler(panel, school, manager, "AutumnSportsHold"));

            TimeManager time = school.TimeManager;
            // A span wraps when start exceeds stop: 9 to 1 covers September through January,
            // calling Start in September and Stop in January.
            time.AddTrigger(9, 1, new FirstTeachTrigger(school, manager));
            time.AddTrigger(2, 7, new SecondTeachTrigger(school, manager));
            // Single-month spans call Start, Work and Stop in the same turn; within a month,
            // triggers run in the order they are added here.
            time.AddTrigger(4, 4, new SpringSportsAskTrigger(school, manager));
            time.AddTrigger(5, 5, new SpringSportsHoldTrigger(school, manager));
            time.AddTrigger(10, 10, new AutumnSportsAskTrigger(school, manager));
            time.AddTrigger(11, 11, new AutumnSportsHoldTrigger(school, manager));
        }

        public void Update()
        {
            if (!this._event_manager.Update())
            {
                this._school_info.NextTurn();
            }
        }
    }
}
