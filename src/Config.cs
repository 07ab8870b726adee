/*
 * Shapes of the JSON tables that JsonUtility fills; each file holds a data list of rows.
 */
using System.Collections.Generic;

namespace Config
{
    /// <summary>
    /// The wrapper exists because JsonUtility cannot read a bare top-level array.
    /// </summary>
    public class Tbl<T>
    {
        public List<T> data;
    }

    public class ActivityPostLabelConfigTbl : Tbl<ActivityPostLabelConfig>
    {
    }

    public class ActivityPostLabelConfig
    {
        public string postTitle;
        public string postChildTitle;
        public int postFunctionId;
        public List<int> postActId;
    }

    public class PostContentIdConfig
    {
        public int id;
        public string contentTitle;
        public string contentTime;
        public List<string> detilContent;
    }

    public class Activitycfg
    {
        public int day;
        public string name;
    }
}
