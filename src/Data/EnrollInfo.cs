namespace HeadMaster.Data
{
    /// <summary>
    /// Enrollment: the fee per student and how many transfer offers were answered.
    /// </summary>
    public class EnrollInfo
    {
        public int EnrollCharge { get; set; }

        public int _transfer_count;

        public void TransferStat()
        {
            this._transfer_count += 1;
        }
    }
}
