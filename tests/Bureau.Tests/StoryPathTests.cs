/*
 * Plays the whole game through a fresh GameHarness using keyboard keys only, recording each
 * chapter the story passes through. Run loops until the start menu returns after at least one
 * chapter. Each pass hands control to one handler, chosen in a fixed priority: start menu,
 * interview select, case manager, driving, navigation, else the story scene itself. Every handler
 * reads private game state through the harness, then presses keys through Hold and Tap, which
 * advance frames with Step. Step is the only place chapters are recorded into Seen. The two tests
 * run the trial game and the full game and check that the expected chapters come in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bureau.NavDataClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Xunit.Abstractions;

namespace Bureau.Tests
{
    /// <summary>
    /// Plays the story from the start menu on the keyboard pad only, as a player does: every few frames it
    /// looks at the chapter and the active screen (by reflection) and presses what moves it on.
    /// </summary>
    public class StoryPathTests
    {
        readonly ITestOutputHelper output;
        public StoryPathTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void NewGamePlaysToTheEndOfTheTrial()
        {
            // In trial mode the run must end at the menu after KendallAfterHotel and never open
            // the paid case's first chapter.
            List<string> seen = Play(true);
            AssertInOrder(seen, "RameshMorningCall", "TrainingConversation", "ShootingRange", "TrainingFinish", "drivingLoop",
                "KylerFieldMeetingA", "KendallHomeAssignmentA", "caseManager", "KendallHomeAssignmentB", "endOfDayA",
                "KylerFieldMeetingB", "hotel", "WallyConfrontA", "hotelBarrel", "KendallAfterHotel", "MENU");
            Assert.DoesNotContain("NewCaseCoffeeShop", seen);
        }

        [Fact]
        public void PaidGamePlaysToWrapUp()
        {
            List<string> seen = Play(false);
            AssertInOrder(seen, "RameshMorningCall", "ShootingRange", "drivingLoop", "caseManager", "hotel", "hotelBarrel",
                "KendallAfterHotel", "NewCaseCoffeeShop", "DrivingWarehouseExam", "MooreWarehouse", "PostWarehouseInvestigate",
                "MapMooreCase", "caseManager", "MooreHollyConversation", "WilliamsConversation", "KylerCallWilliamsFree",
                "MooreConversation", "CallJonathanScotch", "KylerNoEricCM", "KylerGotoHollyCall", "HollyNight", "MooreDead",
                "WarehouseEricIntro", "ShootWally", "WallyWarehouse", "ShootGoonBarrel", "KendallShootsBarrel", "ForkLiftRunIn",
                "WrapUp", "MENU");
        }

        /// <summary>
        /// Checks order, not adjacency: other chapters may sit between expected names. Each search
        /// starts at the previous match itself, not after it, so a repeated name such as
        /// caseManager needs other names between its two uses to force a later occurrence.
        /// </summary>
        static void AssertInOrder(List<string> seen, params string[] expected)
        {
            int at = 0;
            foreach (string name in expected)
            {
                at = seen.IndexOf(name, at);
                Assert.True(at >= 0, name + " not reached in order; passed: " + string.Join(" ", seen));
            }
        }

        List<string> Play(bool trial)
        {
            // IsTrialMode is static and shared by the whole process, so it is set before the
            // harness is built and always put back to true in finally, even when the run fails an
            // assert.
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = trial;
            try
            {
                using (var h = new GameHarness())
                {
                    var p = new Player(h);
                    // The cap is 60*60*12 = 43,200 frames; Run fails its assert if the menu has
                    // not come back by then.
                    p.Run(60 * 60 * 12);
                    // The full path is logged before returning, so a failed order check can be
                    // read against every chapter seen.
                    output.WriteLine(string.Join(" ", p.Seen));
                    return p.Seen;
                }
            }
            finally { Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = true; }
        }

        /// <summary>
        /// Holds the game objects fetched once by field name, plus the keys held now, the chapters
        /// seen and the frame count that the budget checks.
        /// </summary>
        sealed class Player
        {
            readonly GameHarness h;
            readonly StoryControl sc;
            readonly NavDataControl nav;
            readonly GameComponentNavigate navGC;
            readonly DrivingGameComponent drive;
            readonly CaseManagerGameComponent cm;
            readonly interviewSelectGC interview;
            readonly StartMenuGC menu;
            /// <summary>
            /// Mirrors the harness's key state, so a key event is sent only when a key really
            /// changes.
            /// </summary>
            readonly HashSet<Keys> held = new HashSet<Keys>();
            public readonly List<string> Seen = new List<string>();
            /// <summary>
            /// goonShots counts shots fired in shooting game 5, which Shoot uses to fire there only
            /// once.
            /// </summary>
            int frames, goonShots;

            public Player(GameHarness h)
            {
                this.h = h;
                sc = h.Get<StoryControl>("myStoryControl");
                nav = h.Game.myNavDataControl;
                navGC = h.Get<GameComponentNavigate>("Navgc");
                drive = h.Get<DrivingGameComponent>("DriveGC");
                cm = h.Get<CaseManagerGameComponent>("caseManagergc");
                interview = h.Get<interviewSelectGC>("interviewSGC");
                menu = h.Get<StartMenuGC>("startMenuGC");
            }

            bool Has(string flag) { return sc.saveData.checkForVariable(flag); }
            T Get<T>(object owner, string field) { return h.Get<T>(field, owner); }
            string State(object owner, string field) { return Get<object>(owner, field).ToString(); }
            Vector2 Center(Vector2 a, Vector2 b) { return (a + b) / 2; }

            public void Run(int maxFrames)
            {
                // At start-up the menu is active but Seen is empty, so the loop does not end at
                // once; it ends on the menu's return after play.
                while (!(menu.isActive && Seen.Count > 0))
                {
                    Assert.True(frames < maxFrames, "frame budget spent; passed: " + string.Join(" ", Seen));
                    if (menu.isActive) Tap(Get<int>(menu, "phase") == 5 ? Keys.Enter : Keys.Space, 40); // Start, then New Game
                    else if (interview.isActive) Interview();
                    else if (cm.isActive) CaseManager();
                    else if (drive.isActive) Drive();
                    else if (nav.isActive) Navigate();
                    else Story();
                }
                // MENU marks the end, since Step records nothing while the menu is active.
                Seen.Add("MENU");
            }

            /// <summary>
            /// After every frame the current chapter is appended only when it differs from the last
            /// entry. Seen therefore lists chapter changes, not frames, and a chapter left and
            /// entered again appears again. Nothing is recorded while the menu is up or the chapter
            /// is null.
            /// </summary>
            void Step(int n = 1)
            {
                for (int i = 0; i < n; i++, frames++)
                {
                    h.Step();
                    string chapter = sc.currentStory.chapter;
                    if (!menu.isActive && chapter != null && chapter != Seen.LastOrDefault())
                        Seen.Add(chapter);
                }
            }

            void Hold(Keys key, bool down)
            {
                // The first test skips a key already in the wanted state; the second updates held.
                // Only when both pass is the key event sent.
                if (down != held.Contains(key) && (down ? held.Add(key) : held.Remove(key)))
                    h.Key(key, down);
            }

            /// <summary>
            /// A press lasts 3 frames and is followed by idle frames (6 by default) to let the
            /// screen react.
            /// </summary>
            void Tap(Keys key, int after = 6)
            {
                Hold(key, true);
                Step(3);
                Hold(key, false);
                Step(after);
            }

            /// <summary>
            /// All the stick keys are held together for 4 frames, so Up with Left counts as one
            /// diagonal.
            /// </summary>
            void Tap(Keys[] stick, int after)
            {
                foreach (Keys k in stick) Hold(k, true);
                Step(4);
                foreach (Keys k in stick) Hold(k, false);
                Step(after);
            }

            /// <summary>Holds the arrows until the pointer (6 px a frame) is on the goal.</summary>
            void MoveTo(DisplayData pointer, Vector2 goal)
            {
                // Each axis key stays held while the gap on that axis is over 9 px, so the pointer
                // stops within 9 px of the goal. At 6 px a frame, a gap of 30 on X runs 24, 18,
                // 12, 6 and stops; the band is wider than one step, so it can't swing past the
                // goal and back. The loop ends when no key is held, or after 600 frames, and 3
                // more frames let the pointer settle.
                for (int i = 0; i < 600; i++)
                {
                    Vector2 d = goal - pointer.position;
                    Hold(Keys.Right, d.X > 9); Hold(Keys.Left, d.X < -9);
                    Hold(Keys.Down, d.Y > 9); Hold(Keys.Up, d.Y < -9);
                    if (held.Count == 0)
                        break;
                    Step();
                }
                Step(3);
            }

            void Story()
            {
                string type = sc.currentStory.sceneType;
                // Only dialogue-like scene types get Enter; every other scene is left to run for
                // 10 frames.
                if (type == "BasicContinue" || type == "BasicDialogue" || type == "BLANK" || type == "PathSpecial")
                    Tap(Keys.Enter, 20); // a dialogue takes its first choice; A waits for the text to finish typing
                else
                    Step(10);
            }

            // Navigation: walk the zones to the mission's exit (training: by clues 1-3 first, which it needs to pass).
            void Navigate()
            {
                // Any isShooting value other than -1 is a shooting game, handled by Shoot before
                // anything else.
                if (nav.isShooting != -1) { Shoot(); return; }
                // No zone is chosen until the scene's video has finished.
                if (nav.currentDisplayState != NavDataControl.currentDisplayStateEnum.videoComplete) { Step(5); return; }
                var scenes = Get<List<NavData>>(nav, "currentData");
                string mission = Get<string>(nav, "navDataName");
                // In training the goal is the first unfound clue 1 to 3 in list order.
                // FirstOrDefault gives 0 when none is left or the mission is another one, which
                // falls through to the mission's fixed exit scene. The dictionary lookup throws
                // for a mission it doesn't list.
                int goal = scenes.Where(n => mission == "training" && n.investigateId >= 1 && n.investigateId <= 3 && !n.investigateFound)
                    .Select(n => n.sceneId).FirstOrDefault();
                if (goal == 0)
                    goal = new Dictionary<string, int> { { "training", 100 }, { "hotel", 16 }, { "MooreWarehouse", 99 }, { "HollyNight", 8 }, { "WallyWarehouse", 9 } }[mission];
                // The zone to click is the first step of a shortest path; null means the goal
                // can't be reached, or that the player is already on it.
                NavData.coordinates zone = NextZone(scenes, Get<int>(nav, "currentId"), goal);
                Assert.True(zone != null, "no way in " + mission + " from " + Get<int>(nav, "currentId") + " to " + goal);
                MoveTo(Get<DisplayData>(navGC, "cursorData"), Center(zone.xy, zone.xy2));
                // The cursor must be on exactly that zone object before Enter, so a miss by MoveTo
                // fails here rather than clicking the wrong zone.
                Assert.Same(zone, Get<NavData.coordinates>(nav, "currentCoords"));
                Tap(Keys.Enter, 10);
            }

            /// <summary>Breadth-first over the zones, around the trap scenes; returns the first zone on the way.</summary>
            static NavData.coordinates NextZone(List<NavData> scenes, int from, int goal)
            {
                // first maps each reached scene to the zone taken out of the start scene on the
                // way there, with the start itself mapped to null. A neighbour of the start
                // records its own zone; any later scene inherits its parent's entry. From scene 1
                // through zone z to 2 and then 5, first[2] and first[5] are both z. Trap scenes
                // can be reached as the goal but are never expanded, and a gotoId with no NavData
                // is a dead end.
                var first = new Dictionary<int, NavData.coordinates> { { from, null } };
                var queue = new Queue<int>(new[] { from });
                while (queue.Count > 0)
                {
                    int id = queue.Dequeue();
                    if (id == goal)
                        return first[id];
                    NavData scene = scenes.FirstOrDefault(n => n.sceneId == id);
                    if (scene != null && scene.sceneType != NavData.sceneTypeEnum.videoTrapKill)
                        foreach (NavData.coordinates c in scene.coords.Where(c => !first.ContainsKey(c.gotoId)))
                        {
                            first[c.gotoId] = first[id] ?? c;
                            queue.Enqueue(c.gotoId);
                        }
                }
                return null;
            }

            /// <summary>The crosshair drifts by itself; the right trigger fires when it is on a target's body.</summary>
            void Shoot()
            {
                int game = nav.isShooting;
                // Holly is spared; the goon's fuel tank is shot once, then he is left to run in.
                if (State(navGC, "shootingPhase") != "cursorLoop" || game == 4 || (game == 5 && goonShots > 0)) { Step(2); return; }
                Vector2 t = Get<DisplayData>(navGC, "crosshair").position;
                // True when the crosshair is within w px across and ht px down of the named body
                // position; the position is read again on every call.
                Func<string, float, float, bool> on = (b, w, ht) => Math.Abs(t.X - Get<Vector2>(navGC, b).X) < w && Math.Abs(t.Y - Get<Vector2>(navGC, b).Y) < ht;
                // The barrel wires go in order A, B, C: the crosshair moves on to a wire once the one before is cut.
                string wire = new[] { "A", "B", "C" }.FirstOrDefault(w => !Get<DisplayData>(navGC, "target" + w).isDisplayed);
                // Game 5 fires at once, wherever it aims. Game 3 fires on the base of the first
                // uncut wire, inside a narrow 9 by 26 box. Games up to 2 fire on baseA inside 30
                // by 22, and game 2 also on baseB. Otherwise one frame passes and the check runs
                // again.
                if (game == 5 || (game == 3 && wire != null && on("base" + wire, 9, 26)) || (game <= 2 && (on("baseA", 30, 22) || (game == 2 && on("baseB", 30, 22)))))
                {
                    goonShots += game == 5 ? 1 : 0;
                    Tap(Keys.C, 3);
                }
                else
                    Step();
            }

            // Map and drive: pick a place on the map with the pointer and A; drives run by themselves.
            void Drive()
            {
                var places = Get<IList>(drive, "mapList").Cast<DrivingGameComponent.mapData>().ToList();
                // It only waits while a drive runs, a place is already chosen, or the map has no
                // places yet.
                if (Get<bool>(drive, "isDriving") || Get<bool>(drive, "locationSelected") || places.Count == 0) { Step(10); return; }
                string want = PickPlace(), home = sc.saveData.currentLocation == "Kendall" ? "FBI" : "Kendall";
                // When the wanted place is missing or unavailable, it falls back to home: FBI when
                // at Kendall, Kendall anywhere else. First throws if home is absent too.
                var place = places.FirstOrDefault(m => m.locationVariable == want && m.isAvailable) ?? places.First(m => m.locationVariable == home);
                MoveTo(Get<DisplayData>(drive, "cursor"), Center(place.upperLeft, place.downRight));
                Tap(Keys.Enter);
            }

            string PickPlace()
            {
                // A map with a single place is taken as the warehouse run. Otherwise the flags are
                // checked in story order and the first unmet step chooses the place. Once all are
                // met, the player shuttles between Kendall and the FBI.
                if (Get<IList>(drive, "mapList").Count == 1) return "Warehouse";
                if (!Has("MooreQuestion1Complete")) return "Moore";
                if (!Has("WilliamsQuestion1Complete")) return "Jail";
                if (!Has("HollyActive")) return "Kendall";
                // && binds before ||, so Moore is picked again while insurance is pending, or
                // while the supplier topic is open and not yet complete.
                if (!Has("MooreQuestionInsuranceComplete") || Has("MooreQuestionSupplier") && !Has("MooreQuestionSupplierComplete")) return "Moore";
                return sc.saveData.currentLocation == "Kendall" ? "FBI" : "Kendall";
            }

            // Case manager: tutorial (evidence, Kyler's social scan, stop work), then the Moore case.
            void CaseManager()
            {
                // No key is pressed while a transition or any of the exits is under way; the
                // screen state only decides once it is idle.
                string state = State(cm, "transitionType");
                if (Get<bool>(cm, "isTransition") || cm.isConversationExit || cm.isInterviewExit || cm.isLocationExit) Step(5);
                else if (state == "waiting") CaseScreen();
                else if (state == "evidenceMenu") Evidence();
                else if (state == "waitingScan") Scan();
                else if (state == "scanFinished" && cm.isTextFinished) Tap(Keys.Enter, 10);
                else Step(5);
            }

            void CaseScreen()
            {
                Func<string, bool> shown = button => Get<DisplayData>(cm, button).isDisplayed;
                // The tutorial lasts until MooreActive is set; the screen takes input only in
                // training phase 4 or 6.
                bool tutorial = !Has("MooreActive"), settled = cm.trainingPhase == 4 || cm.trainingPhase == 6;
                DisplayData cursor = Get<DisplayData>(cm, "cursor");
                // The branches follow story order. First the evidence is opened until the photo is
                // posted, and again after the social scan until Stop Working shows. Then Kyler is
                // searched, then work is stopped. After that come Moore's search, his insurance
                // evidence and his supplier interview, and travel last.
                if (tutorial && (!Has("KylerPhotoPublished") || Has("KylerScanQSocial") && !shown("stopWorkButton")))
                {
                    if (shown("evidenceButton") && settled) Tap(Keys.X); else Step(10);
                }
                else if (tutorial && !Has("KylerScanQSocial"))
                {
                    MoveTo(cursor, new Vector2(523, 478)); // Kyler's Search box
                    Tap(Keys.Enter, 10);
                }
                else if (!settled) Step(10);
                else if (tutorial || Has("KylerCMError") && shown("stopWorkButton")) Tap(Keys.Escape, 10); // Stop Working
                else if (!Has("MooreQuestionInsurance") || Has("KylerCMError")) OpenTarget(new Vector2(576, 459)); // Moore: Search
                else if (Has("MooreQuestionInsuranceComplete") && !Has("MooreInsuranceC")) Tap(Keys.X);
                else if (Has("MooreQuestionSupplier") && !Has("MooreQuestionSupplierComplete") && !Has("Select:MooreQuestionSupplier"))
                    OpenTarget(new Vector2(750, 304)); // Moore: Interview
                else Tap(Keys.Y); // Travel
            }

            void OpenTarget(Vector2 button)
            {
                DisplayData cursor = Get<DisplayData>(cm, "cursor");
                MoveTo(cursor, new Vector2(648, 386)); // Moore's portrait; his ring opens in 1.25 s
                // These 80 frames are the wait on the portrait before its ring buttons can be
                // reached.
                Step(80);
                MoveTo(cursor, button);
                Tap(Keys.Enter, 10);
            }

            void Evidence()
            {
                // The piece of evidence with a non-empty onExitDo is the one that unlocks the next
                // step. Right is tapped, 70 frames apart, until the current order reaches its
                // orderId. The menu is closed instead once MooreInsuranceC is set or no piece
                // unlocks anything.
                var unlock = Get<IList>(cm, "evidenecList").Cast<CaseManagerGameComponent.evidenceData>().FirstOrDefault(e => e.onExitDo != "");
                if (unlock == null || Has("MooreInsuranceC")) Tap(Keys.Escape, 10);
                else if (Get<int>(cm, "currentEvidenceOrder") < unlock.orderId) Tap(Keys.Right, 70);
                else Tap(Keys.Enter, 10); // Post the photo / work the insurance lead
            }

            /// <summary>Quick Social for Kyler, quick Bank for Moore; later full scans of Moore to pass the day.</summary>
            void Scan()
            {
                // A queued scan action is confirmed with C before any new scan is chosen. Kyler's
                // scan is Down and Moore's first is Down-Left; later ones use the stick entry
                // matching the first MooreScanF flag still unset, started with Y.
                if (Get<IList>(cm, "pendingScanAction").Count > 0) { Tap(Keys.C, 20); return; }
                if (!Has("MooreActive")) { Tap(new[] { Keys.Down }, 30); Tap(Keys.Enter, 10); return; }
                if (!Has("MooreQuestionInsurance")) { Tap(new[] { Keys.Down, Keys.Left }, 30); Tap(Keys.Enter, 10); return; }
                string[] kinds = { "Background", "Criminal", "Email", "Cell" };
                Keys[][] stick = { new[] { Keys.Up, Keys.Left }, new[] { Keys.Left }, new[] { Keys.Up, Keys.Right }, new[] { Keys.Right } };
                int i = Array.FindIndex(kinds, k => !Has("MooreScanF" + k));
                // FindIndex gives -1 once all four flags are set, which fails here rather than
                // indexing stick with -1.
                Assert.True(i >= 0, "no scan left to pass the day");
                Tap(stick[i], 30);
                Tap(Keys.Y, 10);
            }

            // Interview topics: tick Moore's supplier topic and leave.
            void Interview()
            {
                if (State(interview, "screenStatus") != "InterviewListMain") { Step(5); return; }
                // The target row is the orderId of the topic that MooreQuestionSupplier unlocks;
                // First throws if Moore has no such topic. The cursor moves one row per tap, 32
                // frames apart, until it matches.
                int row = Get<interviewDataCollection>(interview, "interviewData").interviewList.First(t => t.unlockVariable == "MooreQuestionSupplier").orderId;
                int at = Get<int>(interview, "currentSelected");
                if (at != row)
                    Tap(at < row ? Keys.Down : Keys.Up, 32);
                else
                {
                    // Enter is pressed only while the select button is shown; Escape then leaves
                    // in either case, with 90 frames for the exit.
                    if (Get<DisplayData>(interview, "selectButton").isDisplayed)
                        Tap(Keys.Enter, 10);
                    Tap(Keys.Escape, 90);
                }
            }
        }
    }
}
