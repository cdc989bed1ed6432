namespace HeadMaster.Conf
{
    /// <summary>
    /// A popup's title, content format and button labels.
    /// </summary>
    public class PopupMsg
    {
        public string title;
        public string content;
        public string left;
        public string middle;
        public string right;
    }

    /// <summary>
    /// A student level: its fee ratio, the points that move a student up or down, and the skills
    /// it can take with their pick weight.
    /// </summary>
    public class StudentLevel
    {
        public int level;
        public string name;
        public int charge_radio;
        public int up_next;
        public int up_limit;
        public int down_next;
        public int down_limit;
        public int skill_down;
        public int skill_up;
        public int skill_weight;
    }

    /// <summary>
    /// A teacher level's name.
    /// </summary>
    public class TeacherLevel
    {
        public string name;
    }

    /// <summary>
    /// An emotion incident: the event it raises and what it changes.
    /// </summary>
    public class EmotionEinfo
    {
        public string name;
        public int pub_change;
        public int std_change;
        public int qua_change;
    }

    /// <summary>
    /// The percent odds of an incident for an emotion point range, and its cooldown range.
    /// </summary>
    public class EmotionEcalc
    {
        public int down_limit;
        public int up_limit;
        public int rate;
        public int keep_down;
        public int keep_up;
    }

    /// <summary>
    /// A skill: the points one student's growth costs and the most students per grade.
    /// </summary>
    public class StudentSkinfo
    {
        public int id;
        public int point_limit;
        public int count_limit;
    }
}
