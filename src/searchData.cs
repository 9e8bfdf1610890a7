/*
 * Supplies the text and evidence content for an investigation game. It holds canned scan results
 * for three suspects, a lookup that turns a scan id into display text while recording a save-game
 * flag, a random job-number generator, and an evidence list built from flags already in the save
 * data. getMainText rebuilds the result table from the three per-suspect builders and then calls
 * getReturnText, which leaves its answer in the public mainText and bonusText fields for the
 * caller to read. Flags that scans push into SaveData, such as MooreQuestionInsurance, are the
 * same ones loadEvidenceData later reads, so the scan half and the evidence half share state only
 * through that object. getMainText and loadEvidenceData each clear their list before refilling it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Bureau {
    /// <summary>
    /// Nothing here is static, so a caller keeps one instance, calls a method and then reads the
    /// public fields it wrote.
    /// </summary>
    public class searchData {
        /// <summary>
        /// Stays null until generateNewJobNumber runs; after that it holds a nine-character code
        /// such as "K-04719-3".
        /// </summary>
        public string jobNumber;

        /// <summary>
        /// One generator per instance with the default seed; only generateNewJobNumber draws from
        /// it.
        /// </summary>
        Random myRandom = new Random();

        /// <summary>
        /// Lookup table of scan results. getMainText clears and refills it on every call its switch
        /// does not answer, so rows added any other way do not survive such a call.
        /// </summary>
        public List<searchResultsData> searchResultList = new List<searchResultsData>();
        /// <summary>
        /// Output of loadEvidenceData, rebuilt from scratch on each call; a caller iterating it
        /// sees items in the order they were added.
        /// </summary>
        public List<evidenceData> evidenceDataList = new List<evidenceData>();

        /// <summary>
        /// Output slots written by getMainText and getReturnText; they keep their last value until
        /// the next lookup.
        /// </summary>
        public string mainText = "";
        /// <summary>
        /// Default notice before any lookup; getReturnText restores it at the start of each search,
        /// so a miss still shows it.
        /// </summary>
        public string bonusText = "(Added new item to your evidence folder.)";

        /// <summary>
        /// Appends one row without checking for an existing id; if two rows shared an id,
        /// getReturnText would return only the earlier one because it stops at the first match. An
        /// empty variable marks a row that records nothing in the save data.
        /// </summary>
        private void addSearchDataItem(string id, string header, string body, string bonus, string variable) {
            searchResultsData searchItem = new searchResultsData();
            searchItem.id = id;
            searchItem.headerText = header;
            searchItem.bodyText = body;
            searchItem.bonusText = bonus;
            searchItem.variable = variable;

            searchResultList.Add(searchItem);
        }

        /// <summary>
        /// Linear, exact, case-sensitive search of searchResultList by id, with the result left in
        /// mainText and bonusText rather than returned.
        /// </summary>
        public void getReturnText(string id, SaveData saveData) {
            // Reset first so that a miss shows the error text and default notice instead of
            // whatever the previous lookup left behind.
            mainText = "Error - Missing files.";
            bonusText = "(Added new item to your evidence folder.)";

            foreach (searchResultsData searchItem in searchResultList) {
                if (searchItem.id == id) {
                    // Header and body are joined with a newline, so the header shows on its own
                    // line above the body.
                    mainText = searchItem.headerText + "\n" + searchItem.bodyText;
                    // The row's bonus replaces the default even when it is empty; for example
                    // MooreScanQCriminal leaves bonusText as "" and records no flag.
                    bonusText = searchItem.bonusText;
                    // Worked case: MooreScanFBank records MooreQuestionInsurance, the flag
                    // loadEvidenceData checks before adding the insurance item once MooreActive is
                    // set. Looking up the same id twice calls addVariables twice, and SaveData
                    // decides what a repeated flag does.
                    if (searchItem.variable != "") saveData.addVariables(searchItem.variable);
                    break;
                }
            }
        }

        /// <summary>
        /// Adds twelve Moore rows: six categories, each in a quick (Q) and a full (F) form. Locals
        /// a through t are headers, u through af bodies and ag through ar bonus lines, used in step
        /// so the nth header, body and bonus form one row. Several rows record the same flag:
        /// MooreRapportBike on four rows, and MooreQuestionInsurance and MooreQuestionHollyAlibi on
        /// two each, so any one of those scans sets the flag.
        /// </summary>
        public void mooreSearchData() {
            string moore10a = "Scan Results:  Quick Background Check";
            string moore10b = "Scan Results:  Full Background Check";
            string moore10c = "Scan Results:  Quick Criminal Database Check";
            string moore10d = "Scan Results:  Full Criminal Database Check";
            string moore10h = "Scan Results:  Quick Financial Check";
            string moore10i = "Scan Results:  Full Financial Check";
            string moore10l = "Scan Results:  Quick Email Check";
            string moore10m = "Scan Results:  Full Email Check";
            string moore10p = "Scan Results:  Quick Phone / Text Message Check";
            string moore10r = "Scan Results:  Full Phone / Text Message Check";
            string moore10s = "Scan Results:  Quick Social Network Check";
            string moore10t = "Scan Results:  Full Social Newtwork Check";

            string moore10u = "Moore is maxed out with credit debt.";
            string moore10v = "Moore has over 50K in credit card debt.  At this rate, that amount will double every three years.";
            string moore10w = "Moore has no criminal (Federal or California) record.";
            string moore10x = "Moore has no criminal record.  He has had several tickets for speeding and noise pollution caused by his motorcycle.";
            string moore10y = "Moore has limited assets and is buried in debt.";
            string moore10z = "Moore has limited assets and is buried in debt.  Insurance policies covers debt and outstanding mortgages on property.   Although he does not make anything from the fire, it does wipe out all of his debts.";
            string moore10aa = "Standard email correspondence.  Based on writing analysis algorithms, Moore writes at a 5th grade level.  He loves motorcycles.";
            string moore10ab = "He has many emails that seem to match the pattern used by escort services.  Spam email has higher ratio to porn sites.   Based on writing analysis algorithms, Moore writes at a 5th grade level and seems to be emotionally balanced.";
            string moore10ac = "Moore has many calls/text with Holly.  Oddly, he has several texts on the night she was supposedly with him.  Since the fire, Holly has not been responding to his messages / calls.";
            string moore10ad = "Moore has many calls/text with Holly.  Oddly, he has several texts on the night she was supposedly with him.  Since the fire, Holly has not been responding to his messages / calls.  He has many sexual texts with Holly and other girls.";
            string moore10ae = "Moore is really into motorcycles and comments on many related websites.  He also seems to be into porn and escort services.";
            string moore10af = "Moore is really into motorcycles and comments on many related websites.  He also seems to be into porn and escort services.   Moore has been researching rental homes in Cabo San Lucas, Mexico.";

            string moore10ag = "Bonus:  Other Moore searches 10% faster.";
            string moore10ah = "Bonus:  Other Moore searches are 25% faster.";
            string moore10ai = "";
            string moore10aj = "Added Moore rapport item (motorcycles)";
            string moore10ak = "Added Moore investigation question on debt and loans for scotch purchase.";
            string moore10al = "Added Moore investigation question on debt and loans for scotch purchase.";
            string moore10am = "Added Moore rapport item (motorcycles)";
            string moore10an = "Added Moore investigation question on escort services.";
            string moore10ao = "Added Moore investigation question on Holly and alibi.";
            string moore10ap = "Added Moore investigation question on Holly and alibi.";
            string moore10aq = "Added Moore rapport item (motorcycles)";
            string moore10ar = "Added Moore rapport item (motorcycles)";

            // The background pair records the search-speed flags, TabMooreBonus10 for the quick
            // scan and TabMooreBonus25 for the full one, matching the 10% and 25% in their bonus
            // lines.
            addSearchDataItem("MooreScanQBackground", moore10a, moore10u, moore10ag, "TabMooreBonus10");
            addSearchDataItem("MooreScanFBackground", moore10b, moore10v, moore10ah, "TabMooreBonus25");

            // The quick criminal scan has an empty bonus and no flag, so it only shows text.
            addSearchDataItem("MooreScanQCriminal", moore10c, moore10w, moore10ai, "");
            addSearchDataItem("MooreScanFCriminal", moore10d, moore10x, moore10aj, "MooreRapportBike");

            addSearchDataItem("MooreScanQBank", moore10h, moore10y, moore10ak, "MooreQuestionInsurance");
            addSearchDataItem("MooreScanFBank", moore10i, moore10z, moore10al, "MooreQuestionInsurance");

            addSearchDataItem("MooreScanQEmail", moore10l, moore10aa, moore10am, "MooreRapportBike");
            addSearchDataItem("MooreScanFEmail", moore10m, moore10ab, moore10an, "MooreSearchEscort");

            addSearchDataItem("MooreScanQCell", moore10p, moore10ac, moore10ao, "MooreQuestionHollyAlibi");
            addSearchDataItem("MooreScanFCell", moore10r, moore10ad, moore10ap, "MooreQuestionHollyAlibi");

            addSearchDataItem("MooreScanQSocial", moore10s, moore10ae, moore10aq, "MooreRapportBike");
            addSearchDataItem("MooreScanFSocial", moore10t, moore10af, moore10ar, "MooreRapportBike");
        }

        /// <summary>
        /// Adds twelve Williams rows in the same layout as Moore's, but every row has an empty
        /// flag, so no Williams scan changes the save data. Only the two background rows carry
        /// bonus text. The email and phone bodies are identical in quick and full form, while the
        /// full social body adds detail.
        /// </summary>
        public void williamsSearchData() {
            string williams10a = "Scan Results:  Quick Background Check";
            string williams10b = "Scan Results:  Full Background Check";
            string williams10c = "Scan Results:  Quick Criminal Database Check";
            string williams10d = "Scan Results:  Full Criminal Database Check";
            string williams10h = "Scan Results:  Quick Financial Check";
            string williams10i = "Scan Results:  Full Financial Check";
            string williams10l = "Scan Results:  Quick Email Check";
            string williams10m = "Scan Results:  Full Email Check";
            string williams10p = "Scan Results:  Quick Phone / Text Message Check";
            string williams10r = "Scan Results:  Full Phone / Text Message Check";
            string williams10s = "Scan Results:  Quick Social Network Check";
            string williams10t = "Scan Results:  Full Social Newtwork Check";

            string williams10u = "Williams has never had a job and has spent most of his life losing the battle with alcoholism.";
            string williams10v = "Since the age of 14, Williams has been on the slow path of destroying himself via an unshakable alcohol addiction.  He has never had a job and has no credit record.  His last try at rehab was at Green Well Center in the Haight-Ashbury District.";
            string williams10w = "When he was 19, he had a failed attempt to rob a liquor store with a knife.  Three years later he tried to steal a truck hauling booze.  For the last 15 years, he has been mellower and only been arrested for vagrancy and public intoxication.";
            string williams10x = "When he was 19, he had a failed attempt to rob a liquor store with a knife.  Three years later he tried to steal a truck hauling booze.  For the last 15 years, he has been mellower and only been arrested for vagrancy and public intoxication.  He has no crimes outside of California.";
            string williams10y = "Williams has no source of income or credit.";
            string williams10z = "Williams has no source of income or credit.  He does get some money from government programs and food stamps.";
            string williams10aa = "Williams has no email accounts.";
            string williams10ab = "Williams has no email accounts.";
            string williams10ac = "Williams has no phone or cell.";
            string williams10ad = "Williams has no phone or cell.";
            string williams10ae = "It appears that William has never been online.";
            string williams10af = "It appears that William has never been online.  He does have a group photo posted on the Green Well Center website.  It is a rehab center in the Haight-Ashbury District.";

            string williams10ag = "Bonus:  Other Williams searches 10% faster.";
            string williams10ah = "Bonus:  Other Williams searches are 25% faster.";
            string williams10ai = "";
            string williams10aj = "";
            string williams10ak = "";
            string williams10al = "";
            string williams10am = "";
            string williams10an = "";
            string williams10ao = "";
            string williams10ap = "";
            string williams10aq = "";
            string williams10ar = "";

            addSearchDataItem("WilliamsScanQBackground", williams10a, williams10u, williams10ag, "");
            addSearchDataItem("WilliamsScanFBackground", williams10b, williams10v, williams10ah, "");

            addSearchDataItem("WilliamsScanQCriminal", williams10c, williams10w, williams10ai, "");
            addSearchDataItem("WilliamsScanFCriminal", williams10d, williams10x, williams10aj, "");

            addSearchDataItem("WilliamsScanQBank", williams10h, williams10y, williams10ak, "");
            addSearchDataItem("WilliamsScanFBank", williams10i, williams10z, williams10al, "");

            addSearchDataItem("WilliamsScanQEmail", williams10l, williams10aa, williams10am, "");
            addSearchDataItem("WilliamsScanFEmail", williams10m, williams10ab, williams10an, "");

            addSearchDataItem("WilliamsScanQCell", williams10p, williams10ac, williams10ao, "");
            addSearchDataItem("WilliamsScanFCell", williams10r, williams10ad, williams10ap, "");

            addSearchDataItem("WilliamsScanQSocial", williams10s, williams10ae, williams10aq, "");
            addSearchDataItem("WilliamsScanFSocial", williams10t, williams10af, williams10ar, "");
        }

        /// <summary>
        /// Adds twelve Holly rows in the same layout. Only the background scans
        /// (HollyRapportTeacher) and the financial scans (HollyHouse) record flags, in both quick
        /// and full form. The phone rows and the full social row show bonus lines but record no
        /// flag. The criminal, email and quick social rows show text only.
        /// </summary>
        public void hollySearchData() {
            string holly10a = "Scan Results:  Quick Background Check";
            string holly10b = "Scan Results:  Full Background Check";
            string holly10c = "Scan Results:  Quick Criminal Database Check";
            string holly10d = "Scan Results:  Full Criminal Database Check";
            string holly10h = "Scan Results:  Quick Financial Check";
            string holly10i = "Scan Results:  Full Financial Check";
            string holly10l = "Scan Results:  Quick Email Check";
            string holly10m = "Scan Results:  Full Email Check";
            string holly10p = "Scan Results:  Quick Phone / Text Message Check";
            string holly10r = "Scan Results:  Full Phone / Text Message Check";
            string holly10s = "Scan Results:  Quick Social Network Check";
            string holly10t = "Scan Results:  Full Social Newtwork Check";

            string holly10u = "Holly has always lived in the San Francisco / Bay area.  She has a perfect credit score.  She is currently attending a local community college and taking classes to become a teacher.";
            string holly10v = "Holly has always lived in the San Francisco / Bay area.  She has a perfect credit score.  Her school and test scores indicate that she is extremely intelligent.   She is currently attending a local community college and taking classes to become a teacher.";
            string holly10w = "Holly has no criminal records.";
            string holly10x = "Holly has no criminal records.  She has zero files on record.";
            string holly10y = "Holly has a perfect credit score, multiple bank accounts and an active investment portfolio.  She has zero debt.  She appears to be worth ton of money.";
            string holly10z = "Holly has a perfect credit score, multiple bank accounts and an active investment portfolio.  She has zero debt.   Her estimated net worth is around 2-5 million.  She has a steady stream of cash flows in even amounts.";
            string holly10aa = "Holly has lots of email correspondence.  She appears to be popular with a lot of men from all over the place.  A bulk of these has sexual overtones.";
            string holly10ab = "Holly has lots of email correspondence.  She appears to be popular with a lot of men from all over.  A bulk of these has sexual overtones.  Writing analysis shows Holly to be extremely bright and calculating.  Her email styles change drastically based on the recipient.";
            string holly10ac = "Moore contacted her several times on the night of the fire.  She does not appear to be answering any of his calls.  She has many call / texts from men.  Many of the incoming texts are sexual.";
            string holly10ad = "Moore contacted her several times on the night of the fire.  She does not appear to be answering any of his calls.  She has many call / texts from men.  Many of the incoming texts are sexual.  She seems to schedule a lot of meetings and dates with these men.";
            string holly10ae = "Holly is active on many social networks.  She has a lot of photos posted.  Many of the photos are glamour type shots with her in little to no clothing. ";
            string holly10af = "Holly is active on many social networks.  She has a lot of photos posted.  Many of the photos are glamour type shots with her in little to no clothing.  She does not post any photos with her and the many men she dates.   Many men have explicit photos of her.  Comments seem to indicate she is a high end prostitute.";

            string holly10ag = "Bonus: Searches 10% faster and added interview question on teaching (rapport)";
            string holly10ah = "Bonus: Searches 10% faster and added interview question on teaching (rapport)";

            string holly10ai = "";
            string holly10aj = "";
            string holly10ak = "Added Holly investigation question about her wealth and cash flow.";
            string holly10al = "Added Holly investigation question about her wealth and cash flow.";
            string holly10am = "";
            string holly10an = "";
            string holly10ao = "Added Holly investigation question on phone calls from Moore.";
            string holly10ap = "Added Holly investigation question on phone calls from Moore.";
            string holly10aq = "";
            string holly10ar = "Added Holly investigation question on about prostitution.";

            addSearchDataItem("HollyScanQBackground", holly10a, holly10u, holly10ag, "HollyRapportTeacher");
            addSearchDataItem("HollyScanFBackground", holly10b, holly10v, holly10ah, "HollyRapportTeacher");

            addSearchDataItem("HollyScanQCriminal", holly10c, holly10w, holly10ai, "");
            addSearchDataItem("HollyScanFCriminal", holly10d, holly10x, holly10aj, "");

            addSearchDataItem("HollyScanQBank", holly10h, holly10y, holly10ak, "HollyHouse");
            addSearchDataItem("HollyScanFBank", holly10i, holly10z, holly10al, "HollyHouse");

            addSearchDataItem("HollyScanQEmail", holly10l, holly10aa, holly10am, "");
            addSearchDataItem("HollyScanFEmail", holly10m, holly10ab, holly10an, "");

            addSearchDataItem("HollyScanQCell", holly10p, holly10ac, holly10ao, "");
            addSearchDataItem("HollyScanFCell", holly10r, holly10ad, holly10ap, "");

            addSearchDataItem("HollyScanQSocial", holly10s, holly10ae, holly10aq, "");
            addSearchDataItem("HollyScanFSocial", holly10t, holly10af, holly10ar, "");
        }

        /// <summary>
        /// Entry point for a scan lookup. An id listed in the switch is answered from inline text
        /// and returns early; it skips the table and records no flag, and KylerScanQSocial is the
        /// one such case. Any other id rebuilds the table and hands off to getReturnText, which
        /// overwrites the blanks set here.
        /// </summary>
        public void getMainText(string id, SaveData saveData) {
            mainText = "";
            bonusText = "";

            switch (id) {


                case "KylerScanQSocial":
                    mainText = "Kyler parties at the Playboy mansion and was dating Miss October until being caught red handed with Miss July or maybe it was her sister and or mother.  Many blog posts support these stories.";
                    // The notice is set explicitly because the early return skips getReturnText,
                    // which would otherwise restore it over the blank set above.
                    bonusText = "(Added new item to your evidence folder.)";

                    return;
            }

            // Clearing first keeps the table at 36 rows (Holly, Williams, then Moore); without it
            // each call would append another full copy. Build order does not affect lookups
            // because the three builders use distinct id prefixes.
            searchResultList.Clear();
            hollySearchData();
            williamsSearchData();
            mooreSearchData();
            getReturnText(id, saveData);

        }

        /// <summary>
        /// Builds a code from a letter prefix, five digits, a dash and one more digit. Next(5)
        /// returns 0 to 4, so adding 1 maps onto cases 1 to 5, each prefix with equal chance.
        /// </summary>
        public void generateNewJobNumber() {
            switch (myRandom.Next(5) + 1) {
                case 1: jobNumber = "A-"; break;
                case 2: jobNumber = "F-"; break;
                case 3: jobNumber = "D-"; break;
                case 4: jobNumber = "K-"; break;
                case 5: jobNumber = "L-"; break;
                default: jobNumber = "G-"; break;
            }

            // The leading empty string makes every + a string concatenation; without it the first
            // five draws would be added together as integers. Each Next(10) gives 0 to 9 and is
            // appended separately, so leading zeros are kept: prefix "K-" with draws 0, 4, 7, 1, 9
            // and then 3 gives "K-04719-3".
            jobNumber += "" + myRandom.Next(10) + myRandom.Next(10) + myRandom.Next(10) + myRandom.Next(10) + myRandom.Next(10) + "-" + myRandom.Next(10);
        }

        /// <summary>
        /// Rebuilds the evidence list from save-data flags alone, so repeated calls always reflect
        /// the current flags. Whether MooreActive is set selects one of two separate sets: the
        /// Kyler photo items or the Moore case file.
        /// </summary>
        public void loadEvidenceData(SaveData saveData) {
            evidenceDataList.Clear();

            evidenceData newEvidence = new evidenceData();

            // Without MooreActive only Kyler items appear: two when KylerScanQSocial is flagged,
            // otherwise a single photo item whose state depends on KylerPhotoPublished.
            if (!saveData.checkForVariable("MooreActive")) {

                if (saveData.checkForVariable("KylerScanQSocial")) {
                    newEvidence = new evidenceData();
                    newEvidence.spriteBaseName = "PlayboyKyler";
                    newEvidence.bodyText = "Kyler parties at the Playboy mansion and was dating Miss October until being caught red handed with Miss July or maybe it was her sister and or mother.";
                    evidenceDataList.Add(newEvidence);

                    newEvidence = new evidenceData();
                    newEvidence.spriteBaseName = "KylerPhoto";
                    newEvidence.bodyText = "You published Agent Kyler's photo on several social media websites.";
                    evidenceDataList.Add(newEvidence);
                } else {
                    // Before publishing, the photo is added as unlockable and locked, with text
                    // prompting the Post Photo action. Once KylerPhotoPublished is set, the same
                    // sprite appears unlocked with the published text.
                    if (!saveData.checkForVariable("KylerPhotoPublished")) {
                        newEvidence = new evidenceData();
                        newEvidence.isUnlockable = true;
                        newEvidence.isLocked = true;
                        newEvidence.spriteBaseName = "KylerPhoto";
                        newEvidence.bodyText = "You need to post this to the web.  Click (Post Photo) to do this action.";
                        evidenceDataList.Add(newEvidence);
                    } else if (saveData.checkForVariable("KylerPhotoPublished")) {
                        newEvidence = new evidenceData();
                        newEvidence.spriteBaseName = "KylerPhoto";
                        newEvidence.bodyText = "You published Agent Kyler's photo on several social media websites.";
                        evidenceDataList.Add(newEvidence);
                    }
                }

            } else {
                // The insurance item appears only after MooreQuestionInsurance, which the Moore
                // financial scans record through getReturnText. Stage flags are tested from D down
                // to B, so the furthest stage wins: with B and C both set, the C text and
                // unlockCount 2 are used, and with none set unlockCount is 0.
                if (saveData.checkForVariable("MooreQuestionInsurance")) {
                    newEvidence = new evidenceData();
                    newEvidence.spriteBaseName = "Insurance";
                    if (saveData.checkForVariable("MooreInsuranceD")) {
                        newEvidence.bodyText = "The scotch was fake.  At this point, I am not sure if Moore knew or knows this.   This is the key to solving the case.  (I have added questions to ask Moore and Holly.)";
                        newEvidence.unlockCount = 3;
                    } else if (saveData.checkForVariable("MooreInsuranceC")) {
                        newEvidence.bodyText = "Moore was telling the truth about his insurance policy.  Based on that, he doesn't look like he has a motive.  (I could call the appraiser and see what he has to say.)";
                        newEvidence.unlockCount = 2;
                    } else if (saveData.checkForVariable("MooreInsuranceB")) {
                        newEvidence.bodyText = "I have a copy of the insurance policy.  I need to take a little time (maybe an hour) and really go through the details.";
                        newEvidence.unlockCount = 1;
                    } else {
                        newEvidence.bodyText = "I need to get a copy of Moore's insurance policy.   According to Moore, he gets nothing from a settlement.  It all goes to pay off debt.  (You could ask Moore for it.)";
                        newEvidence.unlockCount = 0;
                    }
                    // All three sub-locks are set to true on every rebuild whatever the stage, so
                    // unlockCount alone carries the progress.
                    newEvidence.isLockedA = true;
                    newEvidence.isLockedB = true;
                    newEvidence.isLockedC = true;
                    newEvidence.isUnlockable = true;
                    evidenceDataList.Add(newEvidence);
                }

                // The warehouse and Williams items are always present in this branch and bracket
                // the optional ones. The list order is insurance, warehouse, FireStart,
                // LadderWindow, Williams, which gives two to five items.
                newEvidence = new evidenceData();
                newEvidence.spriteBaseName = "MooreWarehouse";
                newEvidence.bodyText = "A fire at Moore's warehouse destroys five million dollars of rare scotch (Mac K 1926).";
                evidenceDataList.Add(newEvidence);

                // MWInvest2 is checked before MWInvest1, so the fire-origin item comes before the
                // ladder item when both are present.
                if (saveData.checkForVariable("MWInvest2")) {
                    newEvidence = new evidenceData();
                    newEvidence.spriteBaseName = "FireStart";
                    newEvidence.bodyText = "Fire inspectors determined the fire started in the middle of the room and was clearly an act of arson.  The fire was started around 1:30 AM - Saturday.";
                    evidenceDataList.Add(newEvidence);
                }

                if (saveData.checkForVariable("MWInvest1")) {
                    newEvidence = new evidenceData();
                    newEvidence.spriteBaseName = "LadderWindow";
                    newEvidence.bodyText = "The warehouse has a single door that locks itself.  The only opening is a window on the second floor.  A ladder was also found outside this window but is a little short.";
                    evidenceDataList.Add(newEvidence);
                }

                newEvidence = new evidenceData();
                newEvidence.spriteBaseName = "Williams";
                newEvidence.bodyText = "A homeless man was found near the fire with a half drank bottle of K 1926. Williams confessed to both stealing the bottle and setting the fire.  He now claims the confession was coerced.";
                evidenceDataList.Add(newEvidence);

            }

        }

        /// <summary>
        /// One evidence entry as loadEvidenceData fills it; any field not set there keeps these
        /// defaults. unlockCount stays -1 except on the insurance item, where it is 0 to 3.
        /// isLocked is set only on the unpublished Kyler photo, and isLockedA through isLockedC
        /// only on the insurance item.
        /// </summary>
        public class evidenceData {

            /// <summary>
            /// Sprite key; the same key, such as KylerPhoto, is reused for different states of one
            /// item, with bodyText and the flags telling them apart.
            /// </summary>
            public string spriteBaseName;
            public string bodyText;

            public bool isUnlockable = false;
            public bool isLocked = false;

            public bool isLockedA = false;
            public bool isLockedB = false;
            public bool isLockedC = false;

            public int unlockCount = -1;
        }

        /// <summary>
        /// One scan-result row. Every field defaults to the empty string rather than null, and
        /// getReturnText compares variable with "" to decide whether to record a flag.
        /// </summary>
        public class searchResultsData {
            public string id = "";
            public string headerText = "";
            public string bodyText = "";
            public string bonusText = "";
            public string variable = "";


        }
    }
}
