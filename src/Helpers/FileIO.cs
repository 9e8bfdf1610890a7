using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Bureau.Data;

namespace Bureau.Helpers
{
    /// <summary>
    /// Reads the story chapters and the video reference table from the game's Content folder
    /// (through TitleContainer, so relative to the game's own folder).
    /// </summary>
    public class FileIO
    {
        /// <summary>
        /// Reads Content/Story/&lt;chapterName&gt;.xml. Every call returns new objects, because
        /// StoryControl changes the scene it plays. Every scene's chapter is set to chapterName.
        /// </summary>
        public SampleData loadData(string chapterName)
        {
            SampleData newChapter;
            using (Stream stream = TitleContainer.OpenStream("Content/Story/" + chapterName + ".xml"))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SampleData));
                newChapter = (SampleData)serializer.Deserialize(stream);
            }
            foreach (StoryData myData in newChapter.myStoryList)
                myData.chapter = chapterName;
            return newChapter;
        }

        /// <summary>
        /// Reads Content/Data/VideoRefData.xml.
        /// </summary>
        public RefDumpClass loadRefData()
        {
            using (Stream stream = TitleContainer.OpenStream("Content/Data/VideoRefData.xml"))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(RefDumpClass));
                return (RefDumpClass)serializer.Deserialize(stream);
            }
        }
    }
}
