/*
 * Builds a custom AutoCAD ribbon tab with four panels of buttons, a split button, row panels and
 * combo boxes, exposed through two commands. MyRibbon builds the tab on its first run and, on
 * later runs, finds it by Id and only makes it active again. MyRibbonCombotest appends a new
 * button to pan1ribcombo1, the same combo field that MyRibbon places in Panel 1, so the two
 * commands share that object through the instance. Every button gets a RibbonCommandHandler that
 * writes the clicked button's text to the active drawing's command line. Images converts each
 * System.Drawing bitmap into a WPF BitmapImage for the buttons. Picking an entry in the Panel 4
 * combo shows that entry's text in an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.IO;
using System.ComponentModel;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;

namespace RibbonSample
{
    /// <summary>
    /// Holds two combos as fields because they outlive a single command call: one is filled later
    /// by MyRibbonCombotest, the other raises CurrentChanged into this class.
    /// </summary>
    public class Ribbon
    {
        /// <summary>
        /// Created when the instance is created, so MyRibbon can put it into Panel 1 and
        /// MyRibbonCombotest can add items to it later. MyRibbon adds no items itself, so the combo
        /// stays empty until MyRibbonCombotest runs on this same instance.
        /// </summary>
        public Autodesk.Windows.RibbonCombo pan1ribcombo1 = new Autodesk.Windows.RibbonCombo();
        /// <summary>
        /// The CurrentChanged handler is attached in the constructor, before MyRibbon adds any
        /// items to this combo.
        /// </summary>
        public Autodesk.Windows.RibbonCombo pan4ribcombo = new Autodesk.Windows.RibbonCombo();
       

        /// <summary>
        /// Wires the Panel 4 combo event once per instance; MyRibbon returns early when the tab
        /// already exists, so repeated runs do not rebuild or rewire this combo.
        /// </summary>
        public Ribbon()
        {
            //Panel 4 combobox
            pan4ribcombo.CurrentChanged += new EventHandler<RibbonPropertyChangedEventArgs>(pan4ribcombo_CurrentChanged);
        }

        

        /// <summary>
        /// Reports whichever entry the Panel 4 combo now shows as current. MyRibbon adds only
        /// RibbonButton entries to it, so the as-cast yields the chosen button.
        /// </summary>
        private void pan4ribcombo_CurrentChanged(object sender, RibbonPropertyChangedEventArgs e)
        {
            RibbonButton selected = pan4ribcombo.Current as RibbonButton;
            // Example: choosing the second entry shows an alert with the text "Button2".
            Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog(selected.Text);
        }

        /// <summary>
        /// Each run creates a new button and appends it to the Panel 1 combo, so three runs leave
        /// three identical entries. The button only appears on the ribbon if this instance's combo
        /// was placed into Panel 1 by MyRibbon.
        /// </summary>
        [CommandMethod("MyRibbonCombotest")] 
        public void MyRibbonCombotest()
        {

            RibbonButton TestsBtn = new RibbonButton();

            TestsBtn.Text = "Newly Added Button with command: MyRibbonTestCombo";
            TestsBtn.ShowText = true;
            TestsBtn.ShowImage = true;
            // getBitmap encodes the resource again on every call, so each button receives its own
            // BitmapImage object.
            TestsBtn.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);          
            TestsBtn.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            // A new handler for each button; Execute writes the text of this button when it is
            // clicked.
            TestsBtn.CommandHandler = new RibbonCommandHandler();


            pan1ribcombo1.Items.Add(TestsBtn);

            // Making the new entry current makes it the one the combo displays, even if earlier
            // runs already added entries.
            pan1ribcombo1.Current = TestsBtn;


        }


        /// <summary>
        /// Builds the whole tab in one pass: it creates each panel source, wraps it in a
        /// RibbonPanel, adds that panel to the tab, then fills the source with items. The order of
        /// Panels.Add calls sets the left-to-right order of Panel1 to Panel4.
        /// </summary>
        [CommandMethod("MyRibbon")]
        public void MyRibbon()
        {
            //// Get the Primary Ribbon Control;
            //// The RibbonControl can only be accessed from the main thread
      
            RibbonControl ribbon = ComponentManager.Ribbon;

            ////Creating The  MyRibbon tab
            RibbonTab mytab = new RibbonTab();
            mytab.Title = "Autodesk .NET forum Ribbon Sample";
            // The Id is the key the next lines search for, so changing it would make a later run
            // add a second tab instead of reusing the first.
            mytab.Id = "RibbonSample_TAB_ID";
            // A later run makes the tab that the first run built active again, instead of adding
            // another tab with the same Id that would share the combo fields.
            RibbonTab builttab = ribbon.Tabs.FirstOrDefault(tab => tab.Id == mytab.Id);
            if (builttab != null)
            {
                builttab.IsActive = true;
                return;
            }
            // Reached only when no tab with this Id exists, so the tab is added once per ribbon.
            ribbon.Tabs.Add(mytab);

            /// //---------------Panel 1-------------- ////
            /// 
            // Creating RibbonPanelSource / Panel
            RibbonPanelSource pan1 = new RibbonPanelSource();
            pan1.Title = "Panel1";
            // Creating RibbonPanel / Panel
            RibbonPanel rp1 = new RibbonPanel();
            // The RibbonPanel displays whatever its source holds; items are added to pan1.Items
            // below, not to rp1.
            rp1.Source = pan1;
            // Adding Panel
            mytab.Panels.Add(rp1);

            //Panel 1 button for "Large button w/ AutoCAD Command Submission"
            RibbonButton pan1btn1 = new RibbonButton();

            pan1btn1.Text = "Button1";
            pan1btn1.ShowText = true;
            pan1btn1.ShowImage = true;
            // Image is the small picture used at standard size; LargeImage is used when the button
            // is shown Large.
            pan1btn1.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);           
            pan1btn1.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            
            // Vertical orientation with Large size places the large image above the text, giving a
            // tall button that spans the panel height.
            pan1btn1.Orientation = System.Windows.Controls.Orientation.Vertical;
            pan1btn1.Size = Autodesk.Windows.RibbonItemSize.Large;

            pan1btn1.CommandHandler = new RibbonCommandHandler();


            ///Panel 1 row panel
            RibbonButton pan1btn2 = new RibbonButton();

            pan1btn2.Text = "Button2";
            pan1btn2.ShowText = true;
            pan1btn2.ShowImage = true;
            pan1btn2.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan1btn2.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan1btn2.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan1btn3 = new RibbonButton();

            pan1btn3.Text = "Button3";
            pan1btn3.ShowText = true;
            pan1btn3.ShowImage = true;
            pan1btn3.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan1btn3.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan1btn3.CommandHandler = new RibbonCommandHandler();

            //Panel 1 combobox
            pan1ribcombo1.Text = " ";
            // The combo is given a single space as text, and ShowText makes that text displayed.
            pan1ribcombo1.ShowText = true;
            // MinWidth keeps the combo at least 150 wide while it is still empty, before
            // MyRibbonCombotest adds entries.
            pan1ribcombo1.MinWidth = 150;
          
                      //Linking buttons to RowPanel
            RibbonRowPanel rp1_row = new RibbonRowPanel();
            rp1_row.Items.Add(pan1btn2);
            rp1_row.Items.Add(new RibbonRowBreak()); //using rowbreaks to orientate buttons within RibbonRowPanel (vertical in the case of 3 buttons but generic enough for 1 through 3 buttons)
            rp1_row.Items.Add(pan1btn3);
            rp1_row.Items.Add(new RibbonRowBreak());
            // The combo field goes in as the third row, so entries added later by
            // MyRibbonCombotest show up here.
            rp1_row.Items.Add(pan1ribcombo1);

            // Linking Buttons and Rowpanel to panel source pan1
            pan1.Items.Add(pan1btn1);
            // The separator draws a divider between the large Button1 and the stacked row panel.
            pan1.Items.Add(new RibbonSeparator());
            pan1.Items.Add(rp1_row);

            //---------------Panel 2-------------- ////

            // Creating RibbonPanelSource / Panel
            RibbonPanelSource pan2 = new RibbonPanelSource();
            pan2.Title = "Panel2";
            // Creating RibbonPanel / Panel
            RibbonPanel rp2 = new RibbonPanel();
            rp2.Source = pan2;
            // Adding Panel
            mytab.Panels.Add(rp2);

            //Panel 2 splitbutton
            RibbonSplitButton pan2sbtn = new RibbonSplitButton();

            pan2sbtn.Text = "SplitButton";
            // Clicks on the split button's main face go through the same handler as plain buttons.
            pan2sbtn.CommandHandler = new RibbonCommandHandler();
            pan2sbtn.ShowText = true;
            pan2sbtn.ShowImage = true;
            pan2sbtn.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan2sbtn.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            // IsSplit gives the button face and its drop-down arrow separate actions.
            pan2sbtn.IsSplit = true;
            pan2sbtn.Size = Autodesk.Windows.RibbonItemSize.Large;


            ///Panel 2 items within splitbutton
            RibbonButton pan2sbtn_btn1 = new RibbonButton();

            pan2sbtn_btn1.Text = "Button1";
            pan2sbtn_btn1.ShowText = true;
            pan2sbtn_btn1.ShowImage = true;
            pan2sbtn_btn1.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan2sbtn_btn1.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            pan2sbtn_btn1.Size = Autodesk.Windows.RibbonItemSize.Large;
            pan2sbtn_btn1.Orientation = System.Windows.Controls.Orientation.Vertical;

            pan2sbtn_btn1.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan2sbtn_btn2 = new RibbonButton();

            pan2sbtn_btn2.Text = "Button2";
            pan2sbtn_btn2.ShowText = true;
            pan2sbtn_btn2.ShowImage = true;
            pan2sbtn_btn2.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan2sbtn_btn2.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan2sbtn_btn2.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan2sbtn_btn3 = new RibbonButton();

            pan2sbtn_btn3.Text = "Button3";
            pan2sbtn_btn3.ShowText = true;
            pan2sbtn_btn3.ShowImage = true;
            pan2sbtn_btn3.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);           
            pan2sbtn_btn3.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan2sbtn_btn3.CommandHandler = new RibbonCommandHandler();

            //Connect Panel 2 items inside splitbutton
            pan2sbtn.Items.Add(pan2sbtn_btn1);
            pan2sbtn.Items.Add(pan2sbtn_btn2);

            //Panel 2 row panel with button and combo
            RibbonRowPanel pan2_row = new RibbonRowPanel();

            // pan2sbtn_btn2 is the same object already added to the split button, so changing its
            // properties changes the one object that both containers hold.
            pan2_row.Items.Add(pan2sbtn_btn2);
            pan2_row.Items.Add(new RibbonRowBreak());
            pan2_row.Items.Add(pan2sbtn_btn3);
            pan2_row.Items.Add(new RibbonRowBreak());
            // An anonymous combo with no items and no event handler; no field refers to it, so no
            // other code can reach it afterwards.
            pan2_row.Items.Add(new RibbonCombo());


            // Linking splitbutton and Rowpanel to panel source pan2
            pan2.Items.Add(pan2sbtn);
            pan2.Items.Add(pan2_row);

            //---------------Panel 3-------------- ////

            // Creating RibbonPanelSource / Panel
            RibbonPanelSource pan3 = new RibbonPanelSource();
            pan3.Title = "Panel3";
            // Creating RibbonPanel / Panel
            RibbonPanel rp3 = new RibbonPanel();
            rp3.Source = pan3;
            // Adding Panel
            mytab.Panels.Add(rp3);

            //Panel 3 button
            RibbonButton pan3btn1 = new RibbonButton();

            pan3btn1.Text = "Button1";
            pan3btn1.ShowText = true;
            pan3btn1.ShowImage = true;
            pan3btn1.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);           
            pan3btn1.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            // Button1 and Button2 of Panel 3 are both Large and Vertical, so they stand side by
            // side at full height before the three-row stack.
            pan3btn1.Size = Autodesk.Windows.RibbonItemSize.Large;
            pan3btn1.Orientation = System.Windows.Controls.Orientation.Vertical;

            pan3btn1.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan3btn2 = new RibbonButton();

            pan3btn2.Text = "Button2";
            pan3btn2.ShowText = true;
            pan3btn2.ShowImage = true;
            pan3btn2.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan3btn2.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            pan3btn2.Size = Autodesk.Windows.RibbonItemSize.Large;
            pan3btn2.Orientation = System.Windows.Controls.Orientation.Vertical;

            pan3btn2.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan3btn3 = new RibbonButton();

            pan3btn3.Text = "Button3";
            pan3btn3.ShowText = true;
            pan3btn3.ShowImage = true;
            pan3btn3.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan3btn3.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan3btn3.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan3btn4 = new RibbonButton();

            pan3btn4.Text = "Button4";
            pan3btn4.ShowText = true;
            pan3btn4.ShowImage = true;
            pan3btn4.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan3btn4.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan3btn4.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan3btn5 = new RibbonButton();

            pan3btn5.Text = "Button5";
            pan3btn5.ShowText = true;
            pan3btn5.ShowImage = true;
            pan3btn5.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan3btn5.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan3btn5.CommandHandler = new RibbonCommandHandler();

            //Panel 3 linking row panel of buttons 3, 4 & 5 with rowbreaks to control orientation
            RibbonRowPanel pan3_row = new RibbonRowPanel();

            // The three small buttons stack because a row break separates each one, giving one
            // button per row.
            pan3_row.Items.Add(pan3btn3); // top row 
            pan3_row.Items.Add(new RibbonRowBreak()); //using rowbreaks to force orientation
            pan3_row.Items.Add(pan3btn4); // second row 
            pan3_row.Items.Add(new RibbonRowBreak()); //using rowbreaks to force orientation
            pan3_row.Items.Add(pan3btn5); // third row 


            // Linking Buttons and Rowpanel to panel source pan3
            pan3.Items.Add(pan3btn1);
            // Item order in the source sets the layout: two large buttons first, then the stacked
            // column.
            pan3.Items.Add(pan3_row);

            //---------------Panel 4-------------- ////

            // Creating RibbonPanelSource / Panel
            RibbonPanelSource pan4 = new RibbonPanelSource();
            pan4.Title = "Panel4";
            // Creating RibbonPanel / Panel
            RibbonPanel rp4 = new RibbonPanel();
            rp4.Source = pan4;
            // Adding Panel
            mytab.Panels.Add(rp4);

            //Panel 4 buttons
            RibbonButton pan4btn1 = new RibbonButton();

            pan4btn1.Text = "Button1";
            pan4btn1.ShowText = true;
            pan4btn1.ShowImage = true;
            pan4btn1.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);
            pan4btn1.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            // Button1 and Button4 are Large and Vertical and frame the panel on the left and
            // right, with the stacked rows between them.
            pan4btn1.Size = Autodesk.Windows.RibbonItemSize.Large;
            pan4btn1.Orientation = System.Windows.Controls.Orientation.Vertical;

            pan4btn1.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan4btn2 = new RibbonButton();

            pan4btn2.Text = "Button2";
            pan4btn2.ShowText = true;
            pan4btn2.ShowImage = true;
            pan4btn2.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);
            pan4btn2.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan4btn2.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan4btn3 = new RibbonButton();

            pan4btn3.Text = "Button3";
            pan4btn3.ShowText = true;
            pan4btn3.ShowImage = true;
            pan4btn3.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);
            pan4btn3.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            pan4btn3.CommandHandler = new RibbonCommandHandler();

            RibbonButton pan4btn4 = new RibbonButton();

            pan4btn4.Text = "Button4";
            pan4btn4.ShowText = true;
            pan4btn4.ShowImage = true;
            pan4btn4.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);
            pan4btn4.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            pan4btn4.Size = Autodesk.Windows.RibbonItemSize.Large;
            pan4btn4.Orientation = System.Windows.Controls.Orientation.Vertical;

            pan4btn4.CommandHandler = new RibbonCommandHandler();

            //Panel 4 combobox
            RibbonButton pan4ribcomboitem1 = new RibbonButton();

            pan4ribcomboitem1.Text = "Button1";
            pan4ribcomboitem1.ShowText = true;
            pan4ribcomboitem1.ShowImage = true;
            pan4ribcomboitem1.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan4ribcomboitem1.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);

            // Combo entries carry a command handler too, so clicking one writes its text like any
            // other button.
            pan4ribcomboitem1.CommandHandler = new RibbonCommandHandler();
            
            RibbonButton pan4ribcomboitem2 = new RibbonButton();

            pan4ribcomboitem2.Text = "Button2";
            pan4ribcomboitem2.ShowText = true;
            pan4ribcomboitem2.ShowImage = true;
            pan4ribcomboitem2.Image = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.Small);            
            pan4ribcomboitem2.LargeImage = RibbonSample.Ribbon.Images.getBitmap(RibbonSample.Properties.Resources.large);
            
            pan4ribcomboitem2.CommandHandler = new RibbonCommandHandler();

            // A fixed Width, unlike the MinWidth on the Panel 1 combo, so this combo does not grow
            // with longer entries.
            pan4ribcombo.Width = 150;
            pan4ribcombo.Items.Add(pan4ribcomboitem1);
            pan4ribcombo.Items.Add(pan4ribcomboitem2);
            // Selecting the first entry up front means the combo shows Button1 before the user
            // picks anything.
            pan4ribcombo.Current = pan4ribcomboitem1;

            //Panel 4 linking row panel of buttons 2 & 3 with combobox with rowbreaks to control orientation
            RibbonRowPanel pan4_row = new RibbonRowPanel();

            pan4_row.Items.Add(pan4btn2); // top row 
            pan4_row.Items.Add(new RibbonRowBreak()); //using rowbreaks to force orientation
            pan4_row.Items.Add(pan4btn3); // second row 
            pan4_row.Items.Add(new RibbonRowBreak()); //using rowbreaks to force orientation
            pan4_row.Items.Add(pan4ribcombo); // third row 


            // Linking Buttons and Rowpanel to panel source pan4
            pan4.Items.Add(pan4btn1);
            pan4.Items.Add(pan4_row);
            // The separator divides the stacked rows from the large Button4 at the right edge.
            pan4.Items.Add(new RibbonSeparator());
            pan4.Items.Add(pan4btn4);

            // Brings the new tab to the front once all four panels are filled.
            mytab.IsActive = true;


        }

               

        /// <summary>
        /// ICommand implementation shared by every ribbon item here. CanExecute always reports
        /// true, and Execute acts only when the parameter passed to it is a RibbonButton.
        /// </summary>
        public class RibbonCommandHandler : ICommand
        {
            /// <summary>
            /// Backing delegate for CanExecuteChanged; the add and remove accessors below replace
            /// it without a lock.
            /// </summary>
            private EventHandler handler;

            #region ICommand Members

            public bool CanExecute(object parameter)
            {
                // Always true, so every item using this handler stays enabled.
                return true;
            }

            // A generic EventHandler that other code can attach and listen to
            // when the CanExecute status of the command should be reevaluated
            public event EventHandler CanExecuteChanged
            {
                // The loop reads the current delegate, builds a combined delegate, and stores it
                // only if the field still holds the value it read; otherwise another thread
                // changed it first, and the loop retries with the newer value. Combining with a
                // null delegate returns the added handler itself, so the first subscriber needs no
                // special case.
                add
                {
                    EventHandler original_value;

                    do
                    {
                        original_value = this.handler;

                        // Using Interlocked.CompareExchange to ensure we write the new
                        // list before anyone else.
                        // This ensures thread-safety and also verifies that we
                        // don't overwerite any newer values that were written before
                        // us
                    } while (original_value !=
                        System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref this.handler, (EventHandler)System.Delegate.Combine(
                            original_value, value), original_value));
                }
                // Same retry pattern as add. Delegate.Remove returns null after the last handler
                // is removed, and returns the delegate unchanged if the handler was never added,
                // so that exchange succeeds on the first try.
                remove
                {
                    EventHandler original_value;

                    do
                    {
                        original_value = this.handler;

                        // Using Interlocked.CompareExchange to ensure we write the new
                        // list before anyone else.
                        // This ensures thread-safety and also verifies that we
                        // don't overwerite any newer values that were written before
                        // us
                    } while (original_value !=
                        System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref this.handler, (EventHandler)
                        System.Delegate.Remove(original_value, value), original_value));
                }
            }

            // The actual command implementation
            public void Execute(object parameter)
            {
                // MdiActiveDocument is null when no drawing is open: there is no command line to
                // write to, so the click does nothing.
                Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                if (acDoc == null)
                    return;

                // A null parameter or one of any other type falls through, and nothing is written.
                if (parameter is RibbonButton)
                {
                    RibbonButton button = parameter as RibbonButton;
                    // Example: clicking Button2 writes "RibbonButton Executed: Button2" on a fresh
                    // line of the command line, and the trailing newline leaves the prompt on the
                    // next line.
                    acDoc.Editor.WriteMessage("\nRibbonButton Executed: " + button.Text + "\n");
                }
            }

            #endregion
        }
        /// <summary>
        /// Converts bitmaps from project resources into the WPF image type that the ribbon's Image
        /// and LargeImage properties take.
        /// </summary>
        public class Images
        {
            /// <summary>
            /// Encodes the bitmap as PNG into memory and lets a BitmapImage decode it from that
            /// stream; the bitmap is used as given, with no resizing to any pixel size.
            /// </summary>
            public static BitmapImage getBitmap(Bitmap image)
            {
                // some buttons expect 16 x 16 images
              
                MemoryStream stream = new MemoryStream();
                // PNG keeps the alpha channel, so transparent areas of the resource stay
                // transparent on the ribbon.
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                BitmapImage bitmapImage = new BitmapImage();
                // BitmapImage properties such as StreamSource must be set between BeginInit and
                // EndInit; they take effect when EndInit runs.
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();
                return bitmapImage;
            }
        }
    }
}
