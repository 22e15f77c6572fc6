/*
 * Holds one player entry as string properties over private fields, with no parsing or validation.
 * Unset values are null.
 */
namespace JackpotData
{
    public class JackpotPlayerData
    {
        private string m_count;

        public string count
        {
            get { return m_count; }
            set { m_count = value; }
        }
        private string m_utype;

        public string utype
        {
            get { return m_utype; }
            set { m_utype = value; }
        }
        private string m_gamemoney;

        public string gamemoney
        {
            get { return m_gamemoney; }
            set { m_gamemoney = value; }
        }
        private string m_id;

        public string id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        private string m_nickname;

        public string nickname
        {
            get { return m_nickname; }
            set { m_nickname = value; }
        }
        /// <summary>
        /// time and timestamp are separate strings; neither is derived from the other here.
        /// </summary>
        private string m_time;
        public string time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        private string m_uid;

        public string uid
        {
            get { return m_uid; }
            set { m_uid = value; }
        }
        private string m_username;

        public string username
        {
            get { return m_username; }
            set { m_username = value; }
        }
        /// <summary>
        /// wincards is kept as one opaque string; nothing here splits it into cards.
        /// </summary>
        private string m_wincards;

        public string wincards
        {
            get { return m_wincards; }
            set { m_wincards = value; }
        }
        private string m_timestamp;

        public string timestamp
        {
            get { return m_timestamp; }
            set { m_timestamp = value; }
        }
    }
}
