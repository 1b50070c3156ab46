/*
 * Exercises the plug-in's Ribbon class and command handler against the AutoCAD stubs, judging each
 * by what it prints. Output swaps Console.Out, which the stub Editor writes to, runs an action,
 * then returns the captured text.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Windows;
using Xunit;

namespace RibbonSample.Tests
{
    // The tests of one class run one after another, so they can share the console.
    public class RibbonTests
    {
        private static string Output(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Restoring in finally keeps a failing action from leaving the console redirected
                // for later tests.
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return output.ToString();
        }

        [Fact]
        public void ButtonClickWritesItsLabelOnTheCommandLine()
        {
            Ribbon.RibbonCommandHandler handler = new Ribbon.RibbonCommandHandler();

            // Button and split button both expect the label framed by newlines; the combo, not a
            // RibbonButton, expects nothing.
            Assert.Equal("\nRibbonButton Executed: Button2\n",
                Output(() => handler.Execute(new RibbonButton { Text = "Button2" })));
            Assert.Equal("\nRibbonButton Executed: SplitButton\n",
                Output(() => handler.Execute(new RibbonSplitButton { Text = "SplitButton" })));
            Assert.Equal("", Output(() => handler.Execute(new RibbonCombo { Text = "Combo" })));

            // No drawing open: nothing to write to, and the click must not throw.
            DocumentCollection documents = Application.DocumentManager;
            Document drawing = documents.MdiActiveDocument;
            // DocumentManager is static for the whole run, so the finally below must restore the
            // drawing for later tests.
            documents.MdiActiveDocument = null;
            try
            {
                Assert.Equal("", Output(() => handler.Execute(new RibbonButton { Text = "Button2" })));
            }
            finally
            {
                documents.MdiActiveDocument = drawing;
            }
        }

        [Fact]
        public void ChoosingAPanel4ComboItemShowsItsLabel()
        {
            Ribbon ribbon = new Ribbon();
            RibbonButton first = new RibbonButton { Text = "Button1" };
            RibbonButton second = new RibbonButton { Text = "Button2" };
            ribbon.pan4ribcombo.Items.Add(first);
            ribbon.pan4ribcombo.Items.Add(second);

            // The stub combo's Current starts null, so assigning second is a change and raises
            // CurrentChanged.
            Assert.Equal("Button2" + Environment.NewLine, Output(() => ribbon.pan4ribcombo.Current = second));
        }

        [Fact]
        public void RibbonImagesShipWithThePlugIn()
        {
            Assert.NotNull(Properties.Resources.Small);
            Assert.NotNull(Properties.Resources.large);
        }
    }
}
