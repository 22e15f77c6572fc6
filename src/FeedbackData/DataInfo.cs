/*
 * Holds one feedback record as string properties plus a list of follow-up entries. Each string
 * property wraps its own private field with no checks, so unset values are null.
 */
using System.Collections;

namespace FeedbackData
{
    public class DataInfo
    {
        /// <summary>
        /// An untyped ArrayList created empty with each instance, so callers can Add without a null
        /// check. Nothing here limits what type of item goes in, and readers must cast what they
        /// take out.
        /// </summary>
        public ArrayList subDatas = new ArrayList();
        private string _id;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _content;

        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private string _nickName;

        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private string _occurTime;

        public string occurTime
        {
            get { return _occurTime; }
            set { _occurTime = value; }
        }
        private string _question;

        public string question
        {
            get { return _question; }
            set { _question = value; }
        }
        private string _questionTime;

        public string questionTime
        {
            get { return _questionTime; }
            set { _questionTime = value; }
        }
        private string _state;

        public string state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// transiation is stored as given and is not tied to content or question.
        /// </summary>
        private string _transiation;

        public string transiation
        {
            get { return _transiation; }
            set { _transiation = value; }
        }
        private string _type;

        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _uid;

        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// picture is a string, not image bytes; any conversion happens outside this class.
        /// </summary>
        private string _picture;

        public string picture
        {
            get { return _picture; }
            set { _picture = value; }
        }

 

    }
}
