/*
 * Drives the game through a GameHost with text commands (click, show, slide, send, wait) and
 * checks the workshop: choosing three base ingredients and three additives over the machine's
 * three steps, starting a production line, then what the line list, the warehouse and the saved
 * tables hold. The path constants and ToStep3 build the command strings. Each test passes a whole
 * script to Run, then reads the output of one command with After, where an index picks a later
 * repeat of the same command. It ends by checking SavedTable contents and that the Log has no
 * exception.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    public class WorkshopTests
    {
        /// <summary>
        /// Paths are built by concatenation, so each view's path is its parent's path plus one more
        /// segment; renaming a node in the scene means changing only one constant here.
        /// </summary>
        private const string Workshop = "Canvas/View_Main_Workshop";
        private const string Machine = Workshop + "/View_Workshop_Machine";
        private const string Step1 = Machine + "/View_Workshop_MachineStep1";
        /// <summary>
        /// One scroll content shared by all three step-1 tabs: the same Materials path is clicked
        /// after the sweet, dairy and colloid tab buttons, so its contents depend on which tab was
        /// opened last.
        /// </summary>
        private const string Materials = Step1 + "/_selectMaterials_Panel/ScrollView/Content";
        private const string Step2 = Machine + "/View_Workshop_MachineStep2";
        private const string Step3 = Machine + "/View_Workshop_MachineStep3";
        private const string Lines = Workshop + "/View_Workshop_InProduction";
        /// <summary>
        /// The first line element in the in-production list; tests treat its absence in a show of
        /// Lines as "no line left".
        /// </summary>
        private const string Line = Lines + "/_uiElemList_Root/_productLinePre";

        /// <summary>Step 2's three additives chosen, on to step 3.</summary>
        private static readonly string[] Additives =
        {
            "click " + Step2 + "/_fruits_ListRoot/草莓/_eventBtn",
            "click " + Step2 + "/_nut_ListRoot/花生/_eventBtn",
            "click " + Step2 + "/_chemical_ListRoot/香精/_eventBtn",
            "click " + Step2 + "/_nextStep_Btn",
        };

        /// <summary>From the main map into the machine, then the six ingredients chosen up to step 3.</summary>
        private static List<string> ToStep3(string sweet, string dairy, string colloid)
        {
            // A new list on each call, so callers can append their own commands without touching
            // another test's script.
            var commands = new List<string>
            {
                "click Canvas/View_MainMap/workshop_Btn",
                "click " + Workshop + "/_machine_Btn",
                "click " + Step1 + "/_sweet_Btn",
                "click " + Materials + "/" + sweet + "/_eventBtn",
                "click " + Step1 + "/_dairy_Btn",
                "click " + Materials + "/" + dairy + "/_eventBtn",
                "click " + Step1 + "/_colloid_Btn",
                "click " + Materials + "/" + colloid + "/_eventBtn",
                "click " + Step1 + "/_nextStep_Btn",
            };
            // AddRange copies the shared Additives entries into this list, so the static array
            // itself is never changed.
            commands.AddRange(Additives);
            return commands;
        }

        /// <summary>
        /// Runs a full 白砂糖/牛奶/明胶 round, checks every step's buttons and labels, then in a second
        /// Run checks the full-tip panel, the line still listed, and its cancel.
        /// </summary>
        [Fact]
        public void AKnownFormulaIsMadeInThreeStepsIntoALineThatSurvivesARelaunchAndIsCancelledThroughTheTip()
        {
            using (var host = new GameHost())
            {
                host.Run("click Canvas/View_MainMap/workshop_Btn",
                    "click " + Workshop + "/_machine_Btn",
                    "click " + Step1 + "/_sweet_Btn",
                    "show " + Step1,
                    "click " + Materials + "/白砂糖/_eventBtn",
                    "click " + Step1 + "/_dairy_Btn",
                    "click " + Materials + "/牛奶/_eventBtn",
                    "click " + Step1 + "/_colloid_Btn",
                    "show " + Step1 + "/_nextStep_Btn",
                    "click " + Materials + "/明胶/_eventBtn",
                    "show " + Step1 + "/_nextStep_Btn",
                    "click " + Step1 + "/_nextStep_Btn",
                    "show " + Step2,
                    "click " + Step2 + "/_fruits_ListRoot/草莓/_eventBtn",
                    "click " + Step2 + "/_nut_ListRoot/花生/_eventBtn",
                    "click " + Step2 + "/_chemical_ListRoot/香精/_eventBtn",
                    "show " + Step2 + "/_nextStep_Btn",
                    "click " + Step2 + "/_nextStep_Btn",
                    "slide " + Step3 + "/_ctrlCandyCountSlider 6",
                    "show " + Step3 + "/_rawMatsSweetNum",
                    "slide " + Step3 + "/_ctrlCandyCountSlider 10",
                    "show " + Step3,
                    "click " + Step3 + "/_production_Btn",
                    "show " + Workshop,
                    "wait 2",
                    "show " + Line + "/_time_Text");
                // The sweet tab lists 白砂糖 and 麦芽糖 but not 蜂蜜, and with stock present the none-tip
                // panel stays hidden.
                string sweets = host.After("show " + Step1);
                Assert.Contains("白砂糖 button=on", sweets);
                Assert.Contains("麦芽糖 button=on", sweets);
                Assert.DoesNotContain("蜂蜜", sweets);
                Assert.DoesNotContain("_noneTip_Panel", sweets);
                // The two shows of the same next button sit before and after choosing 明胶, so index
                // 0 must read off and index 1 on: step 1 only proceeds once all three tabs have a
                // choice.
                Assert.Contains("button=off", host.After("show " + Step1 + "/_nextStep_Btn"));
                Assert.Contains("button=on", host.After("show " + Step1 + "/_nextStep_Btn", 1));
                string additives = host.After("show " + Step2);
                Assert.Contains("_nextStep_Btn button=off", additives);
                Assert.Contains("草莓 button=on", additives);
                Assert.DoesNotContain("柠檬", additives);
                Assert.Contains("button=on", host.After("show " + Step2 + "/_nextStep_Btn"));
                // Read right after the slider is set to 6; the later slide to 10 is checked
                // through the full Step3 show below.
                Assert.Contains("x 2", host.After("show " + Step3 + "/_rawMatsSweetNum"));
                string step3 = host.After("show " + Step3);
                Assert.Contains("_rawMatsSweetImg image=白砂糖", step3);
                Assert.Contains("_additiveChemicalImg image=香精", step3);
                Assert.Contains("_rawMatsDairyNum text=\"x 2\"", step3);
                Assert.Contains("_candyCountText text=\"x 10\"", step3);
                Assert.Contains("_changeText text=\"预计生产时间：\\n00:00:20\"", step3);
                // Starting production closes the machine view and adds a 棉花糖 line of X10 showing
                // 19s left.
                string opened = host.After("show " + Workshop);
                Assert.DoesNotContain("View_Workshop_Machine", opened);
                Assert.Contains("_name_Text text=\"棉花糖\"", opened);
                Assert.Contains("_number_Text text=\"X10\"", opened);
                Assert.Contains("剩余时间： 19s", opened);
                // After "wait 2" the countdown must read 17 or 18 seconds, so the test allows one
                // second either way.
                Assert.Matches("剩余时间： 1[78]s", host.After("show " + Line + "/_time_Text"));
                // The three chosen stock items are at 0 after production, while the unchosen 麦芽糖
                // stays at 1.
                string stock = host.SavedTable("WarehouseData");
                Assert.Contains("白砂糖,0", stock);
                Assert.Contains("香精,0", stock);
                Assert.Contains("麦芽糖,1", stock);

                // Clicking the machine now brings up _fullTip_Panel instead of the machine view;
                // the script closes the tip with a send before moving to the in-production view.
                host.Run("click Canvas/View_MainMap/workshop_Btn",
                    "click " + Workshop + "/_machine_Btn",
                    "show " + Workshop,
                    "send " + Workshop + "/_fullTip_Panel Close",
                    "click " + Workshop + "/_inProduction_Btn",
                    "show " + Line,
                    "click " + Line + "/_control_Btn",
                    "show " + Lines + "/_cancelTip_Panel",
                    "click " + Lines + "/_cancelTip_Panel/_comfirm_Btn",
                    "show " + Lines,
                    "click " + Workshop + "/_machine_Btn",
                    "click " + Step1 + "/_dairy_Btn",
                    "show " + Step1);
                // The index-0 show of Workshop here comes from this second Run, as it is the first
                // After call that follows it.
                string full = host.After("show " + Workshop);
                Assert.Contains("_fullTip_Panel", full);
                Assert.DoesNotContain("View_Workshop_Machine", full);
                Assert.Contains("_name_Text text=\"棉花糖\"", host.After("show " + Line));
                Assert.Contains("_comfirm_Btn button=on", host.After("show " + Lines + "/_cancelTip_Panel"));
                // Confirming the cancel tip removes both the line element and the tip panel, and
                // the saved WorkLineData no longer names 棉花糖.
                string cancelled = host.After("show " + Lines);
                Assert.DoesNotContain("_productLinePre", cancelled);
                Assert.DoesNotContain("_cancelTip_Panel", cancelled);
                Assert.DoesNotContain("棉花糖", host.SavedTable("WorkLineData"));
                // After the cancel, the dairy tab shows its none-tip panel.
                Assert.Contains("_noneTip_Panel", host.After("show " + Step1));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        /// <summary>
        /// Makes a combination that step 3 reports as unknown, waits until the line is done, then
        /// fetches it through the control button.
        /// </summary>
        [Fact]
        public void AFinishedLineIsFetchedIntoTheWarehouseAndItsUnknownCandyBecomesKnown()
        {
            using (var host = new GameHost())
            {
                List<string> commands = ToStep3("麦芽糖", "牛奶", "明胶");
                commands.AddRange(new[]
                {
                    "show " + Step3 + "/_changeText",
                    "click " + Step3 + "/_production_Btn",
                    "wait 4",
                    "show " + Line,
                    "click " + Line + "/_control_Btn",
                    "show " + Lines,
                });
                host.Run(commands.ToArray());
                // Before production, step 3's change text says the combination is unknown instead
                // of giving a time.
                Assert.Contains("当前配方组合未知", host.After("show " + Step3 + "/_changeText"));
                string done = host.After("show " + Line);
                Assert.Contains("_name_Text text=\"草莓软糖\"", done);
                Assert.Contains("完成啦！", done);
                // A done line swaps the control button image to _fetch_Spr, and clicking it
                // removes the line rather than opening the cancel tip.
                Assert.Contains("_control_Btn button=on image=_fetch_Spr", done);
                Assert.DoesNotContain("_productLinePre", host.After("show " + Lines));
                Assert.Contains("草莓软糖,1", host.SavedTable("WarehouseData"));
                Assert.Contains("草莓软糖,Known", host.SavedTable("GoodsFilterData"));
                Assert.DoesNotContain("草莓软糖", host.SavedTable("WorkLineData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        /// <summary>
        /// Uses 淀粉 as the colloid, which yields no line, then checks the failure view, the stock,
        /// the reproduction button and that backing out of the machine clears its steps.
        /// </summary>
        [Fact]
        public void ACombinationWithNoFormulaConsumesItsIngredientsShowsTheFailureAndTheMachineBackResetsItsSteps()
        {
            using (var host = new GameHost())
            {
                List<string> commands = ToStep3("麦芽糖", "牛奶", "淀粉");
                commands.AddRange(new[]
                {
                    "click " + Step3 + "/_production_Btn",
                    "show " + Workshop,
                    "click " + Workshop + "/View_Workshop_FailureResult/_reproduction_Btn",
                    "show " + Workshop,
                    "click " + Step1 + "/_sweet_Btn",
                    "click " + Materials + "/白砂糖/_eventBtn",
                    "click " + Step1 + "/_dairy_Btn",
                    "click " + Materials + "/牛奶/_eventBtn",
                    "click " + Step1 + "/_colloid_Btn",
                    "click " + Materials + "/明胶/_eventBtn",
                    "click " + Step1 + "/_nextStep_Btn",
                    "click " + Machine + "/back_Btn",
                    "show " + Workshop,
                    "click " + Workshop + "/_machine_Btn",
                    "show " + Machine,
                });
                host.Run(commands.ToArray());
                // With no formula, the failure result opens in the workshop and no in-production
                // view appears.
                string failed = host.After("show " + Workshop);
                Assert.Contains("View_Workshop_FailureResult", failed);
                Assert.DoesNotContain("View_Workshop_InProduction", failed);
                // 麦芽糖 and 淀粉 are at 0 after the failed round, so a failure still uses up its
                // ingredients; 草莓 is listed at 1.
                string stock = host.SavedTable("WarehouseData");
                Assert.Contains("麦芽糖,0", stock);
                Assert.Contains("淀粉,0", stock);
                Assert.Contains("草莓,1", stock);
                // Index 1 is the show after the reproduction button: the failure view is gone and
                // step 1 is open again.
                string again = host.After("show " + Workshop, 1);
                Assert.DoesNotContain("View_Workshop_FailureResult", again);
                Assert.Contains("View_Workshop_MachineStep1", again);
                // Index 2 follows the machine's back button, which closes the whole machine view.
                Assert.DoesNotContain("View_Workshop_Machine", host.After("show " + Workshop, 2));
                // Reopening the machine after going back shows step 1 with next off and no step 2,
                // so the earlier choices were not kept.
                string reset = host.After("show " + Machine);
                Assert.Contains("_nextStep_Btn button=off", reset);
                Assert.DoesNotContain("View_Workshop_MachineStep2", reset);
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        /// <summary>
        /// After a failed 淀粉 round, reproduction is pressed and the colloid tab opened first, to
        /// check which colloids the list offers in that round.
        /// </summary>
        [Fact]
        public void ASecondRoundStartedOnTheLastRoundsTabListsOnlyTodaysStockAndMakesALine()
        {
            using (var host = new GameHost())
            {
                List<string> commands = ToStep3("麦芽糖", "牛奶", "淀粉");
                commands.AddRange(new[]
                {
                    "click " + Step3 + "/_production_Btn",
                    "click " + Workshop + "/View_Workshop_FailureResult/_reproduction_Btn",
                    "click " + Step1 + "/_colloid_Btn",
                    "show " + Materials,
                    "click " + Materials + "/明胶/_eventBtn",
                    "click " + Step1 + "/_sweet_Btn",
                    "click " + Materials + "/白砂糖/_eventBtn",
                    "click " + Step1 + "/_dairy_Btn",
                    "click " + Materials + "/牛奶/_eventBtn",
                    "click " + Step1 + "/_nextStep_Btn",
                });
                commands.AddRange(Additives);
                commands.AddRange(new[] { "click " + Step3 + "/_production_Btn", "show " + Line });
                host.Run(commands.ToArray());
                // 明胶 is offered but the 淀粉 used up in the failed round is not listed.
                string colloids = host.After("show " + Materials);
                Assert.Contains("明胶 button=on", colloids);
                Assert.DoesNotContain("淀粉", colloids);
                Assert.Contains("_name_Text text=\"棉花糖\"", host.After("show " + Line));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        /// <summary>
        /// Opens the formula book from each of the four formula buttons and closes it with its back
        /// button, then opens the warehouse from the workshop.
        /// </summary>
        [Fact]
        public void TheFormulaAndWarehouseButtonsOpenTheirViews()
        {
            const string book = "Canvas/View_Research_FormulaShow";
            // The first two buttons sit on the workshop view and the last two on the machine view,
            // so the order matters for the loop below.
            string[] formulaButtons = { Workshop + "/_formula_Btn", Workshop + "/_formula_Btn1", Machine + "/_formula_Btn", Machine + "/_formula_Btn2" };
            var commands = new List<string> { "click Canvas/View_MainMap/workshop_Btn" };
            foreach (string button in formulaButtons)
            {
                // The machine view must be open before its first formula button can be clicked; it
                // stays open for the fourth button.
                if (button == Machine + "/_formula_Btn") commands.Add("click " + Workshop + "/_machine_Btn");
                // Each button adds exactly two shows of the book: one after opening and one after
                // its back button.
                commands.AddRange(new[] { "click " + button, "show " + book, "click " + book + "/back_Btn", "show " + book });
            }
            commands.AddRange(new[] { "click " + Machine + "/back_Btn", "click " + Workshop + "/_wareHouse_Btn", "show Canvas/View_Workshop_WareHouse" });
            using (var host = new GameHost())
            {
                host.Run(commands.ToArray());
                // Because each button adds two shows, show 2*i is button i's opened book and show
                // 2*i+1 the same book after back, which must report it as not active.
                for (int i = 0; i < formulaButtons.Length; i++)
                {
                    Assert.StartsWith("View_Research_FormulaShow\n", host.After("show " + book, 2 * i));
                    Assert.Contains("is not active", host.After("show " + book, 2 * i + 1));
                }
                Assert.StartsWith("View_Workshop_WareHouse\n", host.After("show Canvas/View_Workshop_WareHouse"));
            }
        }
    }
}
