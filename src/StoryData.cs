using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bureau.Data
{
    /// <summary>
    /// One chapter: the scenes read from Content/Story/&lt;chapter&gt;.xml by FileIO.loadData.
    /// </summary>
    public class SampleData
    {
        public List<StoryData> myStoryList = new List<StoryData>();
    }

    /// <summary>
    /// One scene. sceneType picks how it plays and how it advances; the choices go to other scenes of
    /// the chapter, or (PassThruToNewScene) choice 1 names the next chapter and its start scene.
    /// </summary>
    public class StoryData
    {
        /// <summary>
        /// The chapter the scene was loaded from. FileIO.loadData sets it to the name asked for.
        /// </summary>
        public string chapter = "";
        public int sceneId;
        public string sceneType = "";
        /// <summary>
        /// Video ref id (RefDumpClass.VideoData.refId) played with the scene; -1 plays none.
        /// </summary>
        public int displayStateId = -1;
        public string headerText = "";
        public string bodyText = "";
        public List<QuestionData> questions = new List<QuestionData>();
    }

    /// <summary>
    /// One choice of a scene: a dialogue answer, a condition branch, a video trigger window, or the
    /// next chapter of a PassThruToNewScene.
    /// </summary>
    public class QuestionData
    {
        public int id;
        public string questionText = "";
        public int sceneId;
        public List<VariableData> variableAdded = new List<VariableData>();
        /// <summary>
        /// Equal frames mark the choice taken when the video ends; different frames make it a
        /// trigger choice inside startTime..endTime (ms of the video).
        /// </summary>
        public int startFrame;
        public int endFrame;
        public int triggerType;
        public double startTime;
        public double endTime;
    }

    /// <summary>
    /// A story flag. Plain entries are added when the choice is taken; isRequired entries are
    /// conditions (flag set, or with isNot flag not set).
    /// </summary>
    public class VariableData
    {
        public string variableName = "";
        public bool isRequired;
        public bool isNot;
    }
}
