using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bureau.Data
{
    /// <summary>
    /// The video reference table: each id is the video at Content/Video/&lt;refGroupName&gt;/&lt;refName&gt;.
    /// Read from Content/Data/VideoRefData.xml by FileIO.loadRefData.
    /// </summary>
    public class RefDumpClass
    {
        public List<VideoData> myDumpList = new List<VideoData>();

        public class VideoData
        {
            public int refId;
            public string refName = "";
            public string refGroupName = "";
        }
    }
}
