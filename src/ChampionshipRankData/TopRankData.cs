/*
 * Holds one ranking row of a championship leaderboard as string properties, each backed by its own
 * private field with no checks or conversion. Unset values stay null. The five rank fields are
 * separate strings; nothing here sums or compares them.
 */
namespace ChampionshipRankData
{
    /// <summary>
    /// UserChampionshipData repeats these same member names without inheriting from this class, so
    /// nothing converts one type into the other.
    /// </summary>
    public class TopRankData
    {
        /// <summary>
        /// is_weekly is kept as a string, not a bool, so any flag value passes through unchanged.
        /// </summary>
        private string _is_weekly;

        public string is_weekly
        {
            get { return _is_weekly; }
            set { _is_weekly = value; }
        }
        private string _nickname;

        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        private string _rank_1;

        public string rank_1
        {
            get { return _rank_1; }
            set { _rank_1 = value; }
        }
        private string _rank_2;

        public string rank_2
        {
            get { return _rank_2; }
            set { _rank_2 = value; }
        }
        private string _rank_3;

        public string rank_3
        {
            get { return _rank_3; }
            set { _rank_3 = value; }
        }
        /// <summary>
        /// rank_4_6 and rank_7_10 are each one opaque string; no per-place values are split out of
        /// them.
        /// </summary>
        private string _rank_4_6;

        public string rank_4_6
        {
            get { return _rank_4_6; }
            set { _rank_4_6 = value; }
        }
        private string _rank_7_10;

        public string rank_7_10
        {
            get { return _rank_7_10; }
            set { _rank_7_10 = value; }
        }
        private string _uid;

        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private string _username;

        public string username
        {
            get { return _username; }
            set { _username = value; }
        }
        /// <summary>
        /// utype is stored as given; this class never interprets it.
        /// </summary>
        private string _utype;

        public string utype
        {
            get { return _utype; }
            set { _utype = value; }
        }

    }
}
