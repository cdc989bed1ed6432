namespace HeadMaster.Data
{
    /// <summary>
    /// The whole school of one game: money, students, teachers, enrollment, activities and time.
    /// </summary>
    public class SchoolInfo
    {
        public ActivityInfo ActivityInfo { get; set; }
        public StudentInfo StudentInfo { get; set; }
        public TeacherInfo TeacherInfo { get; set; }
        public TimeManager TimeManager { get; set; }
        public EnrollInfo EnrollInfo { get; set; }
        public int Money { get; set; }

        /// <summary>
        /// True from a term's start to its stop.
        /// </summary>
        public bool TeachFlag { get; set; }

        public SchoolInfo()
        {
            this.ActivityInfo = new ActivityInfo();
            this.StudentInfo = new StudentInfo();
            this.TeacherInfo = new TeacherInfo();
            this.TimeManager = new TimeManager();
            this.EnrollInfo = new EnrollInfo();
        }

        public void IncreaseMoney(int money)
        {
            this.Money += money;
        }

        /// <summary>
        /// Starts a term; a new school year first moves every grade up one.
        /// </summary>
        public void TeachStart(bool new_year)
        {
            if (new_year)
            {
                this.StudentInfo.NextYear();
            }
            this.TeachFlag = true;
        }

        public void TeachStop()
        {
            this.TeachFlag = false;
        }

        public void NextTurn()
        {
            this.StudentInfo.NextTurn();
            this.TimeManager.NextTurn();
        }
    }
}
