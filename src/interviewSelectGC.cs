/*
 * Runs an interview selection screen for one character as an XNA drawable component. A caller
 * starts it with startInterviewSelect, which loads that character's rows into interviewData,
 * builds the sprite and text lists, and sets isActive. Update then runs a per-frame state machine:
 * fade in, move a cursor and tick a row with the pad, optionally fade to a rapport popup that
 * spends game time and writes save variables, then fade out until isActive turns false. Draw
 * renders the lists under a full-screen black overlay whose opacity comes from Colori's alpha.
 * Choices are written as "Select:" variables into the shared SaveData, and sound names are queued
 * in playSimpleSFX rather than played here.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Bureau
{
	public class interviewSelectGC : DrawableGameComponent
	{

		private SpriteBatch spriteBatch;
		private GraphicsDevice device;

		//GC management variables
		private Texture2D dummyTexture;
		/// <summary>
		/// LoadContent fills this with one black pixel stretched over a 1280x720 rectangle; Draw
		/// tints it with Colori, so only Colori's alpha decides how much of the screen is blacked
		/// out.
		/// </summary>
		private Rectangle dummyRectangle;

		/// <summary>
		/// Starts fully opaque, so the first StartUp phase fades the screen in from black.
		/// </summary>
		private Color Colori = new Color(255, 255, 255, 255);

		/// <summary>
		/// Sound names queued during Update; this class only adds to the list and never plays or
		/// clears it.
		/// </summary>
		public List<string> playSimpleSFX = new List<string>();
		public List<string> playVoiceList = new List<string>();

		//Data import and export
		public bool isConversationExit = false;
		public string conversationName = "";
		public int conversationId = 1;
		public SaveData saveData = new SaveData();

		/// <summary>
		/// StartUp fades in, InterviewListMain takes input, FadeOut leads to FadePopUp (the rapport
		/// popup), Restart rebuilds the list, and FadeOutExit ends the screen.
		/// </summary>
		private enum screenStatusEnum { StartUp, InterviewListMain, FadeOut, FadePopUp, Restart, FadeOutExit };
		private screenStatusEnum screenStatus = screenStatusEnum.StartUp;

		public CoreDisplayElements myCoreDisplayElements = new CoreDisplayElements();
		public GamePadControl myGamePad = new GamePadControl();

		/// <summary>
		/// Both lists are rebuilt from scratch by startInterviewSelect and startPopup, so
		/// references into them such as selectButton go stale after each rebuild.
		/// </summary>
		private List<DisplayData> displayList = new List<DisplayData>();
		private List<DisplayText> displayText = new List<DisplayText>();
		private List<String> pendingScanAction = new List<String>();

		/// <summary>
		/// Fraction of the 500 ms repeat delay that has passed since the cursor last moved;
		/// navigation is read only once it exceeds 1.
		/// </summary>
		private double progressB = 0;
		private TimeSpan messageTimeSlower = TimeSpan.FromMilliseconds(500);

		public bool isTextFinished = false;
		public bool isActive = false;

		/// <summary>
		/// A 1-based row position that matches the bars' examId, or -1 when no row can be
		/// highlighted.
		/// </summary>
		private int currentSelected = 1;

		private interviewDataCollection interviewData = new interviewDataCollection();

		/// <summary>
		/// These point at sprites inside displayList, so setting isDisplayed here shows or hides
		/// the drawn button.
		/// </summary>
		private DisplayData selectButton;
		private DisplayData backButton;

		private String currentPerson = "";

		private interviewDataCollection.InterviewData currentInterview;

		/// <summary>
		/// Scratch vector reused by Draw to offset the text shadow without allocating.
		/// </summary>
		private Vector2 tempPosition = new Vector2();

		//Initialize Gamecomponent constructor
		public interviewSelectGC(Game game)
			: base(game)
		{
		}

		//Game 1 Specific
		private DisplayData addDisplayAnimatedObject(String name, Vector2 p, float depth, float scale, int id, String textureName, int startFrame, int endFrame)
		{
			// Fills a record but does not add it; the caller must put it into displayList for it
			// to be drawn.
			DisplayData tempDisplayData = new DisplayData();

			tempDisplayData.objectId = id;

			tempDisplayData.baseImageName = name;
			tempDisplayData.currentFrame = startFrame;
			tempDisplayData.endFrame = endFrame;
			tempDisplayData._textureName = textureName;

			tempDisplayData.position = p;
			tempDisplayData.depth = depth;
			tempDisplayData.scale = scale;
			tempDisplayData.isDisplayed = true;

			return tempDisplayData;
		}

		//Game 1 Specific
		private DisplayData addDisplayStaticObject(String name, Vector2 p, float depth, float scale, int id, String textureName)
		{
			// Same as the animated version but pinned to frame 0, so getSpriteRectangle always
			// returns the first frame.
			DisplayData tempDisplayData = new DisplayData();

			tempDisplayData.objectId = id;

			tempDisplayData.baseImageName = name;
			tempDisplayData.currentFrame = 0;
			tempDisplayData.endFrame = 0;
			tempDisplayData._textureName = textureName;

			tempDisplayData.position = p;
			tempDisplayData.depth = depth;
			tempDisplayData.scale = scale;
			tempDisplayData.isDisplayed = true;

			return tempDisplayData;
		}

		/// <summary>
		/// Only R is tested, so this relies on all four channels being equal. From 255 in steps of
		/// 4 it reaches 19 after 59 calls, and the 60th call snaps every channel to 0 instead of
		/// letting the bytes wrap.
		/// </summary>
		private void subtractColor(ref Color myColor, byte amount)
		{
			if (myColor.R < 20)
			{
				myColor.A = 0;
				myColor.R = 0;
				myColor.G = 0;
				myColor.B = 0;
			}
			else
			{
				myColor.A -= amount;
				myColor.R -= amount;
				myColor.G -= amount;
				myColor.B -= amount;
			}
		}

		/// <summary>
		/// Counterpart of subtractColor: from 0 in steps of 4 it reaches 248 after 62 calls, which
		/// is enough for the callers' A &gt; 245 test; the clamp stops a byte from wrapping past
		/// 255.
		/// </summary>
		private void addToColor(ref Color myColor, byte amount)
		{
			if (myColor.R + amount > 255)
			{
				myColor.A = 255;
				myColor.R = 255;
				myColor.G = 255;
				myColor.B = 255;
			}
			else
			{
				myColor.A += amount;
				myColor.R += amount;
				myColor.G += amount;
				myColor.B += amount;
			}
		}

		//Return an image by referencing the name of the object
		//Game 1 Specific
		private DisplayData getDisplayData(int id, String baseName)
		{

			// A miss returns a fresh DisplayData that is not in displayList, so changes made to it
			// are never drawn.
			foreach (DisplayData currentObject in displayList)
				if (currentObject.objectId == id && currentObject.baseImageName == baseName)
					return currentObject;

			return new DisplayData();
		}

		#region GameComponent Code

		private void getInterviewData(String person)
		{
			// Delegates loading the rows for this person and save state to the collection.
			interviewData.addData(person, saveData);
		}

		private void checkButtonOptions()
		{
			// Taken together, the branches show Select only when a row is highlighted and that row
			// is neither complete nor already ticked.
			if (currentSelected != -1)
			{
				currentInterview = interviewData.getInterviewData(currentSelected);

				if (!currentInterview.isComplete && currentInterview.isSelected)
				{
					selectButton.isDisplayed = false;
				}
				else
					if (currentInterview.isComplete)
						selectButton.isDisplayed = false;
					else
						selectButton.isDisplayed = true;
			}
			else
				selectButton.isDisplayed = false;
		}

		/// <summary>
		/// Select the new current.
		/// </summary>
		private void selectCurrent()
		{
			// Every tick is cleared, both in the sprites and in the data, before exactly one row
			// is ticked again.
			foreach (DisplayData currentCheckBox in displayList)
			{
				if (currentCheckBox.baseImageName == "BoxCheck")
					currentCheckBox.baseImageName = "BoxEmpty";
			}

			interviewData.unselectAll();
			currentInterview = interviewData.getInterviewData(currentSelected);
			currentInterview.isSelected = true;

			foreach (DisplayData currentCheckBox in displayList)
			{
				// Boxes carry the interview's id while bars carry the row position, so the box is
				// matched by currentInterview.id.
				if (currentCheckBox.baseImageName == "BoxEmpty" && currentCheckBox.objectId == currentInterview.id)
					currentCheckBox.baseImageName = "BoxCheck";
			}

			// Ticking a locked rapport row does not stop here; it starts the fade to the rapport
			// popup.
			if ((currentInterview.isRapport) && (currentInterview.isLocked))
			{
				screenStatus = screenStatusEnum.FadeOut;
			}
		}

		private void startPopup()
		{
			// Replaces the list screen completely; any person other than Moore gets the Holly
			// popup.
			displayList.Clear();
			displayText.Clear();

			DisplayData tempData = addDisplayStaticObject("InterviewSelectionBG", Vector2.Zero, .64f, 2.00f, 1, "xboxUI");
			displayList.Add(tempData);

			DisplayText tempText;

			if (currentPerson == "Moore")
			{
				tempData = addDisplayStaticObject("MooreMotorcycle", Vector2.Zero, .65f, 2.00f, 1, "xboxUI");
				displayList.Add(tempData);

				tempText = new DisplayText();
				tempText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "Since you own a motorcycle, it should be easy to build rapport with Moore.\n\nIt will take 1-hour to research this item.", Color.White, new Vector2(250, 400), false, myCoreDisplayElements.myPDAFontRegular, 700);
				tempText.isDisplayed = true;
				displayText.Add(tempText);
			}
			else //Holly
			{
				tempData = addDisplayStaticObject("HollyHouse", Vector2.Zero, .65f, 2.00f, 1, "xboxUI");
				displayList.Add(tempData);

				tempText = new DisplayText();
				tempText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "You can do some research on current events in teaching.  With the right details, Holly might open up to me.\n\nIt will take 2-hours to research this item.", Color.White, new Vector2(250, 400), false, myCoreDisplayElements.myPDAFontRegular, 700);
				tempText.isDisplayed = true;
				displayText.Add(tempText);
			}

			// The popup's own buttons replace the earlier references, but FadePopUp reads A and B
			// directly, so their visibility does not gate input.
			tempData = addDisplayStaticObject("InterviewSelectSelect", new Vector2(332, 586), .66f, 1.0f, 1, "xboxUI");
			displayList.Add(tempData);
			selectButton = tempData;

			tempData = addDisplayStaticObject("InterviewSelectBack", new Vector2(857, 586), .66f, 1f, 1, "xboxUI");
			displayList.Add(tempData);
			backButton = tempData;
		}

		/// <summary>
		/// Starts the interview select.
		/// </summary>
		/// <param name="person">The person.</param>
		/// <param name="_saveData">The _save data.</param>
		public void startInterviewSelect(String person, SaveData _saveData)
		{
			// The save data is shared with the caller, and every selection change below is written
			// into it.
			saveData = _saveData;
			displayList.Clear();
			displayText.Clear();

			currentPerson = person;
			getInterviewData(person);

			currentSelected = -1;
			int defaultSelectTracker = -1;

			DisplayText tempText;
			DisplayData tempData;
			// The header sits at y 80 and rows start at 150, each 70 pixels lower; each checkbox
			// is drawn 5 pixels below its row's text and each bar 5 pixels above it, so the first
			// row has its box at 155 and its bar at 145.
			int yText = 80;
			int yIncrement = 70;
			int i = 1;
			bool isSelected = false;

			String headerDescription = "";
			// Any other name leaves the header as an empty string.
			if (currentPerson == "Moore")
				headerDescription = "Jerry Moore is the owner of the warehouse that burned down.  He has an alibi for the night of the fire.";
			else
				if (currentPerson == "Holly")
					headerDescription = "Holly - She was with Moore on the night of the fire and his only alibi.";
				else
					if (currentPerson == "Williams")
						headerDescription = "Williams - He was arrested for theft and arson.  He is awaiting formal charges.";



			tempText = new DisplayText();
			tempText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, headerDescription, Color.White, new Vector2(250, yText), false, myCoreDisplayElements.myPDAFontRegular, 700);
			tempText.isDisplayed = true;
			displayText.Add(tempText);
			yText += yIncrement;

			// First pass: a stored tick is dropped from complete or locked rows, and isSelected
			// records whether a valid tick survives, so the second pass does not tick a default
			// row as well.
			foreach (interviewDataCollection.InterviewData tempI in interviewData.interviewList)
			{
				if (tempI.isSelected)
					if ((tempI.isSelected) && (tempI.isComplete))
					{
						tempI.isSelected = false;
					}
					else
						if ((tempI.isSelected) && (tempI.isLocked))
						{
							tempI.isSelected = false;
						}
						else
							isSelected = true;
			}

			// Second pass, in order of precedence: an existing tick, a completed row, the isFirst
			// row, a locked rapport row (red box), and otherwise a plain row that takes the tick
			// only if none has been given yet.
			foreach (interviewDataCollection.InterviewData tempI in interviewData.interviewList)
			{
				tempText = new DisplayText();
				tempText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, tempI.myText, Color.White, new Vector2(250, yText), false, myCoreDisplayElements.myPDAFontRegular, 700);
				tempText.isDisplayed = true;
				displayText.Add(tempText);

				tempData = new DisplayData();

				if (tempI.isSelected)
				{
					defaultSelectTracker = tempI.id;
					// currentSelected takes the position i rather than the id, matching the examId
					// given to the bar.
					currentSelected = i;
					isSelected = true;
					tempI.isSelected = true;
					tempData = addDisplayStaticObject("BoxCheck", new Vector2(170, yText + 5), .66f, 1f, tempI.id, "xboxUI");
					displayList.Add(tempData);

					tempData = addDisplayStaticObject("InterviewSelectBar", new Vector2(230, yText - 5), .651f, 1f, tempI.id, "xboxUI");
					// The bar colours only start the highlight; updateSelection raises G toward 50
					// on the highlighted bar and lowers it back to B on the others.
					tempData.myColor = new Color(20, 20, 20, 20);
					tempData.examId = i;
					displayList.Add(tempData);
				}
				else
				if (tempI.isComplete)
				{
					tempData = addDisplayStaticObject("BoxComplete", new Vector2(170, yText + 5), .66f, 1f, tempI.id, "xboxUI");
					displayList.Add(tempData);

					tempData = addDisplayStaticObject("InterviewSelectBar", new Vector2(230, yText - 5), .651f, 1f, tempI.id, "xboxUI");
					tempData.examId = i;
					tempData.myColor = new Color(40, 40, 40, 40);
					displayList.Add(tempData);
				}
				else
					if (tempI.isFirst)
					{
						defaultSelectTracker = tempI.id;
						currentSelected = i;
						isSelected = true;
						tempI.isSelected = true;
						tempData = addDisplayStaticObject("BoxCheck", new Vector2(170, yText + 5), .66f, 1f, tempI.id, "xboxUI");
						displayList.Add(tempData);

						tempData = addDisplayStaticObject("InterviewSelectBar", new Vector2(230, yText - 5), .651f, 1f, tempI.id, "xboxUI");
						tempData.myColor = new Color(30, 10, 10, 10);
						tempData.examId = i;
						displayList.Add(tempData);
					}
					else
						if ((tempI.isRapport) && (tempI.isLocked))
						{
							tempData = addDisplayStaticObject("BoxRed", new Vector2(170, yText + 5), .66f, 1f, tempI.id, "xboxUI");
							displayList.Add(tempData);

							tempData = addDisplayStaticObject("InterviewSelectBar", new Vector2(230, yText - 5), .651f, 1f, tempI.id, "xboxUI");
							tempData.myColor = new Color(30, 10, 10, 10);
							tempData.examId = i;
							displayList.Add(tempData);
						}
						else
						{
							if (!isSelected)
							{
								defaultSelectTracker = tempI.id;
								tempI.isSelected = true;
								currentSelected = i;
								isSelected = true;
								tempData = addDisplayStaticObject("BoxCheck", new Vector2(170, yText + 5), .66f, 1f, tempI.id, "xboxUI");

							}
							else
								tempData = addDisplayStaticObject("BoxEmpty", new Vector2(170, yText + 5), .66f, 1f, tempI.id, "xboxUI");

							displayList.Add(tempData);

							tempData = addDisplayStaticObject("InterviewSelectBar", new Vector2(230, yText - 5), .651f, 1f, tempI.id, "xboxUI");
							tempData.myColor = new Color(20, 20, 20, 20);
							tempData.examId = i;
							displayList.Add(tempData);
						}

				i++;
				yText += yIncrement;

			}

			// Writes the default tick into the save data at once, so it is recorded even if the
			// player leaves without pressing anything.
			if (defaultSelectTracker != -1)
				saveSelectedId();

			// With no selectable row, the cursor rests on a locked rapport row instead (the last
			// one in the list if there are several), so A can still open its popup.
			if (currentSelected == -1)
			{
				foreach (interviewDataCollection.InterviewData tempI in interviewData.interviewList)
				{
					if ((tempI.isRapport) && (tempI.isLocked))
						currentSelected = tempI.orderId;
				}
			}

			isActive = true;

			tempData = addDisplayStaticObject("InterviewSelectionBG", Vector2.Zero, .64f, 2.00f, 1, "xboxUI");
			displayList.Add(tempData);

			tempData = addDisplayStaticObject("InterviewSelectSelect", new Vector2(332, 586), .66f, 1.0f, 1, "xboxUI");
			displayList.Add(tempData);
			// Hidden when nothing could be selected, even if the fallback above found a locked
			// row; checkButtonOptions below recomputes visibility anyway.
			if (currentSelected == -1)
				tempData.isDisplayed = false;
			selectButton = tempData;

			tempData = addDisplayStaticObject("InterviewSelectBack", new Vector2(857, 586), .66f, 1f, 1, "xboxUI");
			displayList.Add(tempData);
			backButton = tempData;

			// yText ends at 150 plus 70 per row, so below 400 means at most three rows (three give
			// 360, four give 430); only then is there room for the hint at y 500.
			if ((interviewData.requiredQuestionId != -1) && (yText < 400))
			{
				tempText = new DisplayText();
				tempText.addTextRaw(DisplayText.GroupTextType.TextBoxSpecial, "The item checked is required to start interview with this character.", Color.White, new Vector2(250, 500), false, myCoreDisplayElements.myPDAFontRegular, 700);
				tempText.isDisplayed = true;
				displayText.Add(tempText);
			}

			checkButtonOptions();
			// StartUp fades from Colori's current value, which the field initializer, Restart and
			// FadeOutExit all leave opaque.
			screenStatus = screenStatusEnum.StartUp;
		}

		public override void Initialize()
		{
			base.Initialize();
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);

			// The 1x1 black texture is scaled by the destination rectangle in Draw to cover the
			// 1280x720 screen.
			dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
			dummyTexture.SetData(new Color[] { Color.Black });

			dummyRectangle = new Rectangle(0, 0, 1280, 720);

		}

		/// <summary>
		/// Runs once per frame, so colour changes are one step per frame: a bar going from G 20 to
		/// 50 takes 30 frames and fades back at the same rate.
		/// </summary>
		private void updateSelection(){

			foreach (DisplayData myObject in displayList){
				if (myObject.isDisplayed && myObject.baseImageName == "InterviewSelectBar")
				{
					if (myObject.examId == currentSelected)
					{
						if (myObject.myColor.G < 50)
							myObject.myColor.G += 1;
					}
					else
					{
						if (myObject.myColor.G != myObject.myColor.B)
							myObject.myColor.G -= 1;
					}
				}
					
			}
		}

		/// <summary>
		/// Removes the "Select:" variable of every row before adding the chosen one, so at most one
		/// row's variable survives; it looks the row up by the id it is given instead of by
		/// currentSelected.
		/// </summary>
		private void saveSelectedById(int id)
		{
			foreach (interviewDataCollection.InterviewData tempI in interviewData.interviewList)
				saveData.removeVariable("Select:" + tempI.unlockVariable);

			currentInterview = interviewData.getInterviewData(id);

			saveData.addVariables("Select:" + currentInterview.unlockVariable);
		}

		/// <summary>
		/// Same as saveSelectedById, but for the row under the cursor.
		/// </summary>
		private void saveSelectedId()
		{
			foreach (interviewDataCollection.InterviewData tempI in interviewData.interviewList)
				saveData.removeVariable("Select:" + tempI.unlockVariable);

			currentInterview = interviewData.getInterviewData(currentSelected);

			saveData.addVariables("Select:" + currentInterview.unlockVariable);
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			if (isActive)
			{

				// Input is ignored while fading in; the switch happens on the frame alpha drops
				// below 6, about 60 frames after starting from 255.
				if (screenStatus == screenStatusEnum.StartUp)
				{

					subtractColor(ref Colori, 4);
					if (Colori.A < 6)
					{
						Colori = new Color(0, 0, 0, 0);
						screenStatus = screenStatusEnum.InterviewListMain;

					}
				}
				else
					if (screenStatus == screenStatusEnum.InterviewListMain)
					{

						// At about 16.7 ms per frame this adds about 0.033, so a held direction
						// repeats roughly every 30 frames.
						progressB += gameTime.ElapsedGameTime.TotalMilliseconds / messageTimeSlower.TotalMilliseconds;

						if (progressB > 1.00)
						{
							if (currentSelected != -1)
							{
								if ((myGamePad.anyDirection == GamePadControl.direction.S))
								{
									progressB = 0;
									currentSelected += 1;

									// Past the ends the cursor is clamped without a sound, so the
									// scroll sound only plays on a real move.
									if (currentSelected > interviewData.startQuestionMax)
										currentSelected = interviewData.startQuestionMax;
									else
										playSimpleSFX.Add("ScrollE");

									checkButtonOptions();
								}
								else
									if ((myGamePad.anyDirection == GamePadControl.direction.N))
									{
										progressB = 0;
										currentSelected -= 1;

										if (currentSelected < interviewData.startQuestionMin)
											currentSelected = interviewData.startQuestionMin;
										else
											playSimpleSFX.Add("ScrollE");

										checkButtonOptions();
									}
									else
										progressB = 2;
							}
						}

						updateSelection();

						// The A check runs every frame, not only when the repeat delay has passed;
						// selectCurrent may move the state to FadeOut.
						if ((myGamePad.padAPressed) && (selectButton.isDisplayed))
						{
							if (!interviewData.getInterviewData(currentSelected).isComplete)
							{
								playSimpleSFX.Add("Arcade Beep 04");
								selectCurrent();

								checkButtonOptions();
							}

						}
						else
							if (myGamePad.padBPressed)
							{
								playSimpleSFX.Add("Arcade Beep 02");
								if (currentSelected != -1)
								{
									// Leaving with B records the ticked row as the selection,
									// wherever the cursor is.
									foreach (interviewDataCollection.InterviewData tempI in interviewData.interviewList)
										if (tempI.isSelected) saveSelectedById(tempI.orderId);
								}

								screenStatus = screenStatusEnum.FadeOutExit;

							}
					}
					else
						if (screenStatus == screenStatusEnum.FadeOut)
						{

							// Builds the popup only once the screen is fully black (after about 62
							// steps of 4), so the swap from list to popup is never seen.
							addToColor(ref Colori, 4);
							if (Colori.A > 245)
							{
								Colori = new Color(255, 255, 255, 255);
								screenStatus = screenStatusEnum.FadePopUp;

								startPopup();
							}
						}
						else
							if (screenStatus == screenStatusEnum.FadePopUp)
							{

								subtractColor(ref Colori, 4);
								if (Colori.A < 6)
								{
									Colori = new Color(0, 0, 0, 0);
								}
								// A is accepted at once, even while the popup is still fading in.
								if (myGamePad.padAPressed)
								{
									// The popup saves the row under the cursor, which is the
									// locked rapport row that opened it.
									saveSelectedId();

									if (currentPerson == "Moore")
									{
										// The added time matches the one-hour and two-hour costs
										// quoted in the popup text; only Moore is tested, so any
										// other person gets the Holly cost and variable.
										saveData.addTime(60);
										saveData.addVariables("Select:MooreRapportBike");
									}
									else
									{
										saveData.addTime(120);
										saveData.addVariables("Select:HollyRapportTeacher");
									}

									saveData.addVariables("Rapport:" + currentPerson);

									playSimpleSFX.Add("Arcade Beep 04");
									screenStatus = screenStatusEnum.FadeOutExit;
								}
								else
									if (myGamePad.padBPressed)
									{
										playSimpleSFX.Add("Arcade Beep 02");
										screenStatus = screenStatusEnum.Restart;
									}

							}
							else
								if (screenStatus == screenStatusEnum.FadeOutExit)
								{

									// Once fully opaque, isActive turns false, and both Update and
									// Draw stop until startInterviewSelect is called again.
									addToColor(ref Colori, 4);
									if (Colori.A > 245)
									{
										Colori = new Color(255, 255, 255, 255);
										isActive = false;
									}
								}
								else
									if (screenStatus == screenStatusEnum.Restart)
									{
										// Restart rebuilds the list under a black screen, and
										// startInterviewSelect sets StartUp so it fades back in.
										addToColor(ref Colori, 4);
										if (Colori.A > 245)
										{
											Colori = new Color(255, 255, 255, 255);
											startInterviewSelect(currentPerson, saveData);
										}
									}
			}
		}

		public override void Draw(GameTime gameTime)
		{
			if (isActive)
			{
				// FrontToBack draws lower depths first, so the 0.99 overlay is painted over
				// everything else and text at 0.904 goes over its shadow at 0.902.
				spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

				spriteBatch.Draw(dummyTexture, dummyRectangle, dummyRectangle, Colori, 0, Vector2.Zero, SpriteEffects.None,
			.99f);

				foreach (DisplayData currentObject in displayList)
				{
					if (currentObject.isDisplayed)
					{
						spriteBatch.Draw(myCoreDisplayElements.getTexture(currentObject.textureName),
							currentObject.position,
							myCoreDisplayElements.spriteRDM.getSpriteRectangle(currentObject.textureName, currentObject.baseImageName, currentObject.currentFrame),
							(currentObject.myColor),
							currentObject.rotation,
							currentObject.origin,
							currentObject.scale,
							currentObject.spriteEffect,
							currentObject.depth);
					}
				}

				foreach (DisplayText currentMessage in displayText)
				{
					if (currentMessage.isDisplayed)
					{
						tempPosition = currentMessage.position;

						//draw text with drop shadow
						spriteBatch.DrawString(currentMessage.myFont, currentMessage.getText(), currentMessage.position, currentMessage.color, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .904f);
						// The black copy is offset by 2 pixels to the right and down to form the
						// drop shadow.
						tempPosition.X += 2;
						tempPosition.Y += 2;
						spriteBatch.DrawString(currentMessage.myFont, currentMessage.getText(), tempPosition, Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .902f);
						tempPosition.X -= 3;
						tempPosition.Y -= 3;

						// Messages appear one at a time: drawing stops at the first one not yet
						// finished, so later ones stay hidden until it completes.
						if (!currentMessage.isFinishedDrawing)
						{
							break;
						}
						else
							if ((currentMessage.isFinishedDrawing) && (currentMessage.id == (2)))
							isTextFinished = true;
					}

				}
				spriteBatch.End();
			}

			base.Draw(gameTime);
		}
	}
	#endregion //end of GameComponent Code
}
