/*
 * Holds one follow-up entry of a feedback record as string properties over private fields, with no
 * checks. Unset values are null.
 */
using UnityEngine;

namespace FeedbackData
{
    public class SubDataInfo
    {
        private string _content;

        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private string _dealtime;

        public string dealtime
        {
            get { return _dealtime; }
            set { _dealtime = value; }
        }
        /// <summary>
        /// Each property reads its own field, even though the fields are declared crosswise: subId
        /// uses _subId and id uses _id.
        /// </summary>
        private string _id;

        public string subId
        {
            get { return _subId; }
            set { _subId = value; }
        }
        private string _subId;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _picture;

        public string picture
        {
            get { return _picture; }
            set { _picture = value; }
        }
        private string _type;

        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

    }
}
