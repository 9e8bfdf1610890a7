using System.Collections.Generic;
using System.Linq;

namespace Bureau
{
  public class interviewDataCollection
  {
    private SaveData saveData;

    #region functions

    /// <summary>
    /// Checks if unlockVariable is on.  If so, adds the data to the list.
    /// id: unique identifier within the group of other questions.
    /// person: person being asked (or "" for rapport)
    /// myText: the action name that appears on the map
    /// unVariable: unlock variable.  If on, the interview display
    /// </summary>
    private void addInterview(int id, string person, string myText, string unVariable)
    {
      if (saveData.checkForVariable(unVariable))
      {
        InterviewData tempIData = new InterviewData();
        tempIData.id = id;
        tempIData.person = person;
        tempIData.myText = myText;
        tempIData.unlockVariable = unVariable;
        // orderId is the 1-based position among the entries unlocked so far, not the id.
        // Locked-out entries get no slot, so orderId and id can differ.
        tempIData.orderId = interviewList.Count() + 1;

        // check the isComplete flag
        if (saveData.checkForVariable(unVariable + "Complete")) tempIData.isComplete = true;

        // Check for a Select suffix
        // This indicates the user is trying to do a specific question that hasn't been completed yet
        if (saveData.checkForVariable("Select:" + unVariable))
        {
          if (tempIData.isComplete)
          {
            // Unselect anything that has been completed (all required selections)
            tempIData.isSelected = false;
            // Clears the stale selection from the save so a finished question is never picked
            // again.
            saveData.removeVariable("Select:" + unVariable);
          }
          else
          {
            // the user wants to go here (like it is required)
            tempIData.isSelected = true;
          }
        }

        interviewList.Add(tempIData);
      }
    }

    /// <summary>
    /// Get interviewdata by the orderId
    /// </summary>
    /// <param name="orderId"></param>
    /// <returns></returns>
    public InterviewData getInterviewData(int orderId)
    {
      foreach (InterviewData tempData in interviewList)
      {
        // Lookup is by list position, not by id.
        if (tempData.orderId == orderId) return (tempData);
      }

      // When nothing matches, this returns a new default entry (orderId -1) rather than null.
      // Flags set on it are lost.
      return new InterviewData();
    }

    /// <summary>
    /// Sets all interviewdata to not selected
    /// </summary>
    public void unselectAll()
    {
      foreach (InterviewData data in interviewList)
      {
        data.isSelected = false;
      }
    }

    /// <summary>
    /// Returns true if an interview is available for a specific person
    /// Called from map.
    /// </summary>
    /// <param name="person"></param>
    /// <returns></returns>
    public bool hasAvailable(string person, SaveData saveData)
    {
      // This rebuilds interviewList and overwrites currentPerson and saveData, so the list only
      // reflects the last person checked.
      addData(person, saveData);

      // First checks for selected questions.
      foreach (InterviewData tempIData in interviewList)
      {
        // A question the player already picked wins over the first open one.
        if (!tempIData.isComplete
          && !tempIData.isLocked
          && saveData.checkForVariable("Select:" + tempIData.unlockVariable))
          return (true);
      }

      // Next checks for regular questions
      foreach (InterviewData tempIData in interviewList)
      {
        // Selected is alwasy true
        if (!tempIData.isComplete
          && !tempIData.isLocked)
        {
          // The first open question becomes the pick and is saved as a Select flag. Later calls
          // then take the first loop.
          tempIData.isSelected = true;
          saveData.addVariables("Select:" + tempIData.unlockVariable);
          return (true);
        }
      }

      // No one to talk to
      return (false);
    }

    /// <summary>
    /// Create the interviewdata for the specified person.
    /// Called from hasAvailable above for performance.
    /// </summary>
    /// <param name="person"></param>
    /// <param name="_saveData"></param>
    public void addData(string person, SaveData _saveData)
    {
      currentPerson = person;
      saveData = _saveData;

      // Default to all questions
      startQuestionMax = 1;
      startQuestionMin = 1;
      requiredQuestionId = -1;

      // Set variables in the Interviews method to avoid filtering issue
      saveData.addVariables("MooreQuestion1");
      saveData.addVariables("WilliamsQuestion1");

      // Entries come only from the branch matching person. Any other name leaves the list empty.
      interviewList.Clear();
      if (person == "Moore")
      {
        addInterview(1, "Moore", "Interview Moore and Holly to get their take on the case.", "MooreQuestion1");
        addInterview(2, "Moore", "Moore is a biker and spends a lot of time riding and working on his bike. (Rapport)", "MooreRapportBike");
        addInterview(3, "Moore", "Get insurance policy from Moore.", "MooreQuestionInsurance");
        addInterview(4, "Moore", "Talk about ladder found outside the warehouse door.  (Might have been used to enter warehouse)", "MooreQuestionLadder");
        addInterview(5, "Moore", "Talk about Holly and alibi.  (Text messages suggest she was not with him the night of the fire)", "MooreQuestionHollyAlibi");
        addInterview(6, "Moore", "Talk about supplier for the scotch.  (Scotch is fake but I don't know if Moore knows this)", "MooreQuestionSupplier");
        addInterview(7, "Moore", "Changes to insurance policy.  (Changes made little difference in his coverage)", "MooreQuestionPolicy");

        // Require the first question regardless of what else is answered
        getInterviewData(1).isFirst = true;
        // While Moore's first question is open, the allowed range shrinks to that question alone.
        if (!getInterviewData(1).isComplete) requiredQuestionId = 1;

        // See if we need to unlock the rapport
        if (saveData.checkForVariable("MooreRapportBike"))
        {
          // The rapport question stays locked until "Rapport:" plus the person is in the save.
          // Locked entries are skipped by hasAvailable.
          if (!saveData.checkForVariable("Rapport:" + currentPerson))
          {
            // No rapport found, unlock it.
            getInterviewData(2).isRapport = true;
            getInterviewData(2).isLocked = true;
          }
        }
      }
      else if (person == "Holly")
      {
        addInterview(1, "Holly", "Talk to Holly without Moore and see if she has anything to add.", "HollyActive");
        addInterview(2, "Holly", "Holly wants to be a teacher.  I could do some research on the topic.  (Rapport)", "HollyRapportTeacher");
        addInterview(3, "Holly", "Holly has a beach front home and a Lamborghini.  Something doesn't add up.", "HollyHouse");
        addInterview(4, "Holly", "Moore is using Holly as an alibi.  However, text messages appear to be contradicting their statements.", "HollyNightOfFire");
        addInterview(5, "Holly", "Holly introduce Eric Evans to Moore.  Find out what she knows about Eric.", "HollyEricEvans");
        addInterview(6, "Holly", "Talk about supplier for the scotch.  (Scotch is fake but I don't know if Moore knows this)", "HollyEscort");

        // See if we need to unlock the rapport
        if (saveData.checkForVariable("HollyRapportTeacher"))
        {
          if (!saveData.checkForVariable("Rapport:" + currentPerson))
          {
            // No rapport found, unlock it. The rapport topic is found by its id, since its
            // position depends on whether the first topic is unlocked.
            interviewList.First(d => d.id == 2).isRapport = true;
            interviewList.First(d => d.id == 2).isLocked = true;
          }
        }
      }
      else if (person == "Williams")
      {
        addInterview(1, "Williams", "Get Williams' version of the story.", "WilliamsQuestion1");
      }

      // Flag required questions
      if (requiredQuestionId == -1)
      {
        // Example: with four unlocked questions and none required, the range is 1 to 4. An empty
        // list gives a max of 0.
        startQuestionMax = interviewList.Count();
      }
      else
      {
        startQuestionMin = requiredQuestionId;
        startQuestionMax = requiredQuestionId;
      }
    }

    /// <summary>
    /// Gets the list of people to display on the page.
    /// Sets the action variable to display 
    /// </summary>
    /// <param name="_saveData"></param>
    /// <returns></returns>
    public List<string> getMapData(SaveData _saveData)
    {
      List<string> tempList = new List<string>();

      tempList.Add("Kendall");
      tempList.Add("FBI");
      // Each hasAvailable call rebuilds interviewList. After this method, the list holds Holly's
      // data because hers is checked last.
      if (hasAvailable("Moore", _saveData)) tempList.Add("Moore");
      if (hasAvailable("Williams", _saveData))
      {
        // Williams is selected directly so the jail visit leads to his question.
        _saveData.addVariables("Select:WilliamsQuestion1");
        tempList.Add("Jail");
      }
      if (hasAvailable("Holly", _saveData)) tempList.Add("Holly");
      // The clinic has no interview list. It shows only while its active flag is set and its
      // complete flag is not.
      if (_saveData.checkForVariable("HAClinicActive") && !_saveData.checkForVariable("HAClinicComplete")) tempList.Add("Clinic");

      return (tempList);
    }
    #endregion
    #region storage data

    /// <summary>
    /// Data for a single interview question
    /// </summary>
    public class InterviewData
    {
      public int id;
      public string person = "";
      public string unlockVariable = "";
      public bool isSelected = false;
      public bool isFirst = false;
      public string myText = "";
      public bool isRapport = false;
      public int cost = 0;
      public bool isLocked = false;
      public bool isComplete = false;
      public int orderId = -1;
    }
    #endregion
    #region variable

    public int startQuestionMax = 1;
    public int startQuestionMin = 1;
    public int requiredQuestionId = -1;

    // What is our current person?
    public string currentPerson = "";

    public List<InterviewData> interviewList = new List<InterviewData>();
    #endregion
  }
}
