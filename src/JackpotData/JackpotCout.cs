/*
 * Holds two counts, all_count and friend_count, as strings; nothing here parses or checks them.
 */
namespace JackpotData
{
    public class JackpotCout
    {

        private string m_all_count;

        public string all_count
        {
            get { return m_all_count; }
            set { m_all_count = value; }
        }
        private string m_friend_count;

        public string friend_count
        {
            get { return m_friend_count; }
            set { m_friend_count = value; }
        }

    }
}
