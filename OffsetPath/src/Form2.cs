/*
 * Builds a Windows Forms window for a polygon offset demo, with a left column of buttons and text
 * boxes and a PanelCustom drawing surface that fills the rest. The three computing handlers read
 * and clamp the text-box values and take the last polygon held by the panel. Each then runs one
 * OffsetPathMainClass.Elaborate overload on that polygon, writes the result and elapsed time into
 * the panel's public fields, and asks the panel to redraw. The offset handler fills
 * drawPanel.offsetLevels and the two border handlers fill drawPanel.borderShapes, and each of them
 * clears both lists first so only the latest result is shown. A timer cycles through random
 * creation, offset and the two borders, and HandleException stops it after an exception caught in
 * those three handlers.
 */
namespace OffsetPath
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    public class Form2 : Form
    {
        /// <summary>
        /// Step counter for the Run cycle: TimerTick picks the step from runStep % 4 and then
        /// increments it. Nothing resets it, so stopping and restarting resumes the cycle where it
        /// left off.
        /// </summary>
        private int runStep;
        private Button buttonImport;
        private OpenFileDialog openTextDialog;
        private TextBox textBoxHelp;
        private Button buttonExport;
        private SaveFileDialog saveTextDialog;
        private GroupBox groupBoxAngle;
        private TextBox textBoxAngle;
        private CheckBox checkBoxGriglia;
        private Button buttonClip;
        private Button buttonDelFirst;
        private Button buttonDelLast;
        /// <summary>
        /// Container that owns timerRun, which is created with it in InitializeComponents, so
        /// Dispose releases the timer through it.
        /// </summary>
        private IContainer components;
        private SplitContainer splitContainer;
        /// <summary>
        /// Holds every polygon and result. Handlers read it through GetPolygonCount and
        /// GetPolygonAt and write offsetLevels, borderShapes and elapsedMilliseconds on it
        /// directly.
        /// </summary>
        private PanelCustom drawPanel;
        private Button buttonClear;
        private SaveFileDialog savePolyDialog;
        private OpenFileDialog openPolyDialog;
        private TextBox textBoxOffsetSize;
        private Button buttonOffset;
        private Label labelLink;
        private Label labelContact;
        private GroupBox groupBoxRandom;
        private Label labelPointCount;
        private TextBox textBoxPointCount;
        private Button buttonCreate;
        private GroupBox groupBoxOffset;
        private TextBox textBoxOffsetTimes;
        private Label labelTimes;
        private Label labelDistance;
        private GroupBox groupBoxBorder;
        private Label labelBorderSize;
        private Button buttonContinuousBorder;
        private Button buttonBrokenBorder;
        private TextBox textBoxBorderSize;
        private Button buttonRun;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread. A long computation blocks the
        /// window and delays the next tick rather than overlapping it.
        /// </summary>
        private Timer timerRun;

        protected override void Dispose(bool disposing)
        {
            // components stays null if the form is disposed before InitializeComponents created
            // it. Child controls are disposed by base.Dispose through the Controls collection.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the message for every exception, but opens the text export dialog only for the
        /// listed types, so the polygons that failed can be saved. The timer is stopped in every
        /// case, so a Run cycle halts at its first caught failure.
        /// </summary>
        private void HandleException(Exception ex)
        {
            MessageBox.Show("Exception:" + ex.Message);
            // The is checks also match subclasses, so for example ObjectDisposedException, which
            // derives from InvalidOperationException, also leads to the export dialog.
            if ((((ex is CustomException) || (ex is NullReferenceException)) || ((ex is OutOfMemoryException) || (ex is StackOverflowException))) || ((ex is InvalidOperationException) || (ex is InvalidCastException)))
            {
                // Null sender and arguments are accepted because ExportClick reads neither.
                this.ExportClick(null, null);
            }
            this.timerRun.Stop();
            // After Stop, Enabled is false, so this always sets the text back to "Run!".
            this.buttonRun.Text = this.timerRun.Enabled ? "Stop!" : "Run!";
        }

        private void ClipClick(object sender, EventArgs e)
        {
            // Only switches the panel into rectangle mode; no polygon is changed here.
            this.drawPanel.SetRectangleMode(true);
        }

        /// <summary>
        /// Removes the entry at index GetPolygonCount() - 1; the guard keeps the index at 0 or above when
        /// nothing is loaded.
        /// </summary>
        private void DelLastClick(object sender, EventArgs e)
        {
            if (this.drawPanel.GetPolygonCount() > 0)
            {
                this.drawPanel.RemovePolygonAt(this.drawPanel.GetPolygonCount() - 1);
            }
        }

        /// <summary>
        /// Removes the entry at index 0, and only when GetPolygonCount() reports at least one entry.
        /// </summary>
        private void DelFirstClick(object sender, EventArgs e)
        {
            if (this.drawPanel.GetPolygonCount() > 0)
            {
                this.drawPanel.RemovePolygonAt(0);
            }
        }

        private void CheckBoxGrigliaChanged(object sender, EventArgs e)
        {
            // Passes the checkbox state straight to the panel; the constructor copies the panel's
            // state into the box so both start out equal.
            this.drawPanel.SetGriglia(this.checkBoxGriglia.Checked);
        }

        /// <summary>
        /// Creates every control, suspends layout on each container, sets properties and wires
        /// events, then resumes layout so positions are computed once at the end. It must run
        /// before any handler, because every control field is null until it does. The Name strings
        /// differ from the field names, and nothing in this form looks controls up by Name.
        /// </summary>
        private void InitializeComponents()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Form2));
            this.splitContainer = new SplitContainer();
            this.buttonDelFirst = new Button();
            this.buttonDelLast = new Button();
            this.buttonClip = new Button();
            this.checkBoxGriglia = new CheckBox();
            this.groupBoxAngle = new GroupBox();
            this.textBoxAngle = new TextBox();
            this.textBoxHelp = new TextBox();
            this.buttonExport = new Button();
            this.buttonImport = new Button();
            this.buttonRun = new Button();
            this.groupBoxBorder = new GroupBox();
            this.labelBorderSize = new Label();
            this.buttonContinuousBorder = new Button();
            this.buttonBrokenBorder = new Button();
            this.textBoxBorderSize = new TextBox();
            this.groupBoxOffset = new GroupBox();
            this.textBoxOffsetTimes = new TextBox();
            this.labelTimes = new Label();
            this.labelDistance = new Label();
            this.textBoxOffsetSize = new TextBox();
            this.buttonOffset = new Button();
            this.groupBoxRandom = new GroupBox();
            this.labelPointCount = new Label();
            this.textBoxPointCount = new TextBox();
            this.buttonCreate = new Button();
            this.labelLink = new Label();
            this.labelContact = new Label();
            this.buttonClear = new Button();
            this.drawPanel = new PanelCustom();
            this.savePolyDialog = new SaveFileDialog();
            this.openPolyDialog = new OpenFileDialog();
            // Passing components registers the timer so that disposing the form also disposes it.
            this.timerRun = new Timer(this.components);
            this.openTextDialog = new OpenFileDialog();
            this.saveTextDialog = new SaveFileDialog();
            // Layout stays suspended on the split panels, the split container, the group boxes and
            // the form until the ResumeLayout calls at the end of this method.
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBoxAngle.SuspendLayout();
            this.groupBoxBorder.SuspendLayout();
            this.groupBoxOffset.SuspendLayout();
            this.groupBoxRandom.SuspendLayout();
            base.SuspendLayout();
            this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer.Dock = DockStyle.Fill;
            // FixedPanel.Panel1 keeps the control column at the SplitterDistance width of 0xa4
            // pixels when the window resizes, so only the drawing side grows.
            this.splitContainer.FixedPanel = FixedPanel.Panel1;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer1";
            this.splitContainer.Panel1.Controls.Add(this.buttonDelFirst);
            this.splitContainer.Panel1.Controls.Add(this.buttonDelLast);
            this.splitContainer.Panel1.Controls.Add(this.buttonClip);
            this.splitContainer.Panel1.Controls.Add(this.checkBoxGriglia);
            this.splitContainer.Panel1.Controls.Add(this.groupBoxAngle);
            this.splitContainer.Panel1.Controls.Add(this.textBoxHelp);
            this.splitContainer.Panel1.Controls.Add(this.buttonExport);
            this.splitContainer.Panel1.Controls.Add(this.buttonImport);
            this.splitContainer.Panel1.Controls.Add(this.buttonRun);
            this.splitContainer.Panel1.Controls.Add(this.groupBoxBorder);
            this.splitContainer.Panel1.Controls.Add(this.groupBoxOffset);
            this.splitContainer.Panel1.Controls.Add(this.groupBoxRandom);
            this.splitContainer.Panel1.Controls.Add(this.labelLink);
            this.splitContainer.Panel1.Controls.Add(this.labelContact);
            this.splitContainer.Panel1.Controls.Add(this.buttonClear);
            this.splitContainer.Panel2.Controls.Add(this.drawPanel);
            this.splitContainer.Size = new Size(0x2f4, 0x2f9);
            this.splitContainer.SplitterDistance = 0xa4;
            this.splitContainer.TabIndex = 0;
            this.checkBoxGriglia.AutoSize = true;
            this.checkBoxGriglia.Location = new Point(0x5b, 0x57);
            this.checkBoxGriglia.Name = "chkGrid";
            this.checkBoxGriglia.Size = new Size(0x39, 0x15);
            this.checkBoxGriglia.TabIndex = 14;
            this.checkBoxGriglia.Text = "Grid";
            this.checkBoxGriglia.UseVisualStyleBackColor = true;
            this.checkBoxGriglia.CheckedChanged += new EventHandler(this.CheckBoxGrigliaChanged);
            this.groupBoxAngle.Controls.Add(this.textBoxAngle);
            this.groupBoxAngle.Location = new Point(6, 0xcc);
            this.groupBoxAngle.Name = "groupBox4";
            this.groupBoxAngle.Size = new Size(0x9d, 0x30);
            this.groupBoxAngle.TabIndex = 13;
            this.groupBoxAngle.TabStop = false;
            this.groupBoxAngle.Text = "Angle to Chamfer";
            this.textBoxAngle.Location = new Point(11, 20);
            this.textBoxAngle.Name = "acuteAngle";
            this.textBoxAngle.Size = new Size(0x42, 0x16);
            this.textBoxAngle.TabIndex = 2;
            // The default angle of 15 is formatted with F1 in the current culture. double.TryParse
            // in the handlers also uses the current culture, so the text parses back as 15.
            this.textBoxAngle.Text = 15.0.ToString("F1");
            this.textBoxHelp.BorderStyle = BorderStyle.None;
            this.textBoxHelp.Location = new Point(6, 0x1f6);
            this.textBoxHelp.Multiline = true;
            this.textBoxHelp.Name = "textBox1";
            this.textBoxHelp.ReadOnly = true;
            this.textBoxHelp.Size = new Size(0x9f, 0xae);
            this.textBoxHelp.TabIndex = 11;
            // The help text is read from the form's resources under the key "textBox1.Text", which
            // matches the Name given to textBoxHelp just above.
            this.textBoxHelp.Text = manager.GetString("textBox1.Text");
            this.buttonExport.Location = new Point(0x55, 11);
            this.buttonExport.Name = "export";
            this.buttonExport.Size = new Size(0x49, 0x17);
            this.buttonExport.TabIndex = 2;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new EventHandler(this.ExportClick);
            this.buttonImport.Location = new Point(6, 11);
            this.buttonImport.Name = "import";
            this.buttonImport.Size = new Size(0x49, 0x17);
            this.buttonImport.TabIndex = 2;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new EventHandler(this.ImportClick);
            this.buttonRun.Location = new Point(10, 0x1d2);
            this.buttonRun.Name = "run";
            this.buttonRun.Size = new Size(140, 30);
            this.buttonRun.TabIndex = 7;
            this.buttonRun.Text = "Run!";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new EventHandler(this.RunClick);
            this.groupBoxBorder.Controls.Add(this.labelBorderSize);
            this.groupBoxBorder.Controls.Add(this.buttonContinuousBorder);
            this.groupBoxBorder.Controls.Add(this.buttonBrokenBorder);
            this.groupBoxBorder.Controls.Add(this.textBoxBorderSize);
            this.groupBoxBorder.Location = new Point(3, 0x166);
            this.groupBoxBorder.Name = "groupBox3";
            this.groupBoxBorder.Size = new Size(0x9e, 0x66);
            this.groupBoxBorder.TabIndex = 6;
            this.groupBoxBorder.TabStop = false;
            this.groupBoxBorder.Text = "Border";
            this.labelBorderSize.AutoSize = true;
            this.labelBorderSize.Location = new Point(6, 0x18);
            this.labelBorderSize.Name = "label7";
            this.labelBorderSize.Size = new Size(0x56, 0x11);
            this.labelBorderSize.TabIndex = 0;
            this.labelBorderSize.Text = "Border Size:";
            this.buttonContinuousBorder.Location = new Point(7, 0x4a);
            this.buttonContinuousBorder.Name = "continuousBorder";
            this.buttonContinuousBorder.Size = new Size(0x8e, 0x17);
            this.buttonContinuousBorder.TabIndex = 3;
            this.buttonContinuousBorder.Text = "Continuous Border";
            this.buttonContinuousBorder.UseVisualStyleBackColor = true;
            this.buttonContinuousBorder.Click += new EventHandler(this.ElaborateContinuousBorder);
            this.buttonBrokenBorder.Location = new Point(7, 0x30);
            this.buttonBrokenBorder.Name = "breakedBorder";
            this.buttonBrokenBorder.Size = new Size(0x8e, 0x17);
            this.buttonBrokenBorder.TabIndex = 2;
            this.buttonBrokenBorder.Text = "Broken Border";
            this.buttonBrokenBorder.UseVisualStyleBackColor = true;
            this.buttonBrokenBorder.Click += new EventHandler(this.ElaborateBrokenBorder);
            this.textBoxBorderSize.Location = new Point(0x62, 0x15);
            this.textBoxBorderSize.Name = "borderSize";
            this.textBoxBorderSize.Size = new Size(0x33, 0x16);
            this.textBoxBorderSize.TabIndex = 1;
            // The default border size is -20. The border handlers keep its sign and only raise
            // magnitudes below 1.
            this.textBoxBorderSize.Text = "-20";
            this.groupBoxOffset.Controls.Add(this.textBoxOffsetTimes);
            this.groupBoxOffset.Controls.Add(this.labelTimes);
            this.groupBoxOffset.Controls.Add(this.labelDistance);
            this.groupBoxOffset.Controls.Add(this.textBoxOffsetSize);
            this.groupBoxOffset.Controls.Add(this.buttonOffset);
            this.groupBoxOffset.Location = new Point(3, 0xff);
            this.groupBoxOffset.Name = "groupBox2";
            this.groupBoxOffset.Size = new Size(0x9e, 0x61);
            this.groupBoxOffset.TabIndex = 5;
            this.groupBoxOffset.TabStop = false;
            this.groupBoxOffset.Text = "Offset";
            this.textBoxOffsetTimes.Location = new Point(0x58, 0x2c);
            this.textBoxOffsetTimes.Name = "offTimes";
            this.textBoxOffsetTimes.Size = new Size(0x36, 0x16);
            this.textBoxOffsetTimes.TabIndex = 3;
            // The default repeat count is 0. CalcolaOffsetLinea passes it as it stands, raising
            // only negative values to 0.
            this.textBoxOffsetTimes.Text = "0";
            this.labelTimes.AutoSize = true;
            this.labelTimes.Location = new Point(8, 0x2c);
            this.labelTimes.Name = "label6";
            this.labelTimes.Size = new Size(50, 0x11);
            this.labelTimes.TabIndex = 2;
            this.labelTimes.Text = "Times:";
            this.labelDistance.AutoSize = true;
            this.labelDistance.Location = new Point(8, 20);
            this.labelDistance.Name = "label5";
            this.labelDistance.Size = new Size(0x43, 0x11);
            this.labelDistance.TabIndex = 0;
            this.labelDistance.Text = "Distance:";
            this.textBoxOffsetSize.Location = new Point(0x58, 0x13);
            this.textBoxOffsetSize.Name = "offsetSize";
            this.textBoxOffsetSize.Size = new Size(0x36, 0x16);
            this.textBoxOffsetSize.TabIndex = 1;
            // The default offset distance is -10.0, formatted for the current culture like the
            // angle.
            this.textBoxOffsetSize.Text = (-10.0).ToString("F1");
            this.buttonOffset.Location = new Point(7, 0x47);
            this.buttonOffset.Name = "polyOffset";
            this.buttonOffset.Size = new Size(0x8f, 0x17);
            this.buttonOffset.TabIndex = 4;
            this.buttonOffset.Text = "Offset";
            this.buttonOffset.UseVisualStyleBackColor = true;
            this.buttonOffset.Click += new EventHandler(this.CalcolaOffsetLinea);
            this.groupBoxRandom.Controls.Add(this.labelPointCount);
            this.groupBoxRandom.Controls.Add(this.textBoxPointCount);
            this.groupBoxRandom.Controls.Add(this.buttonCreate);
            this.groupBoxRandom.Location = new Point(3, 0x72);
            this.groupBoxRandom.Name = "groupBox1";
            this.groupBoxRandom.Size = new Size(0x9f, 0x54);
            this.groupBoxRandom.TabIndex = 4;
            this.groupBoxRandom.TabStop = false;
            this.groupBoxRandom.Text = "Random Polygon";
            this.labelPointCount.AutoSize = true;
            this.labelPointCount.Location = new Point(8, 0x1a);
            this.labelPointCount.Name = "label4";
            this.labelPointCount.Size = new Size(0x45, 0x11);
            this.labelPointCount.TabIndex = 0;
            this.labelPointCount.Text = "Point Cnt:";
            this.textBoxPointCount.Location = new Point(0x58, 0x19);
            this.textBoxPointCount.Name = "pointCnt";
            this.textBoxPointCount.Size = new Size(0x36, 0x16);
            this.textBoxPointCount.TabIndex = 1;
            // The default point count is 300; CreateRandomPolygon passes the parsed value as both
            // counts to CreateRandom.
            this.textBoxPointCount.Text = "300";
            this.buttonCreate.Location = new Point(7, 0x35);
            this.buttonCreate.Name = "btnCreate";
            this.buttonCreate.Size = new Size(0x8f, 0x17);
            this.buttonCreate.TabIndex = 2;
            this.buttonCreate.Text = "Create";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new EventHandler(this.CreateRandomPolygon);
            this.labelLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelLink.AutoSize = true;
            this.labelLink.Cursor = Cursors.Hand;
            this.labelLink.Location = new Point(3, 0x2d4);
            this.labelLink.Name = "label2";
            this.labelLink.Size = new Size(0xaf, 0x11);
            this.labelLink.TabIndex = 10;
            this.labelLink.Text = "www.offset-demo.example";
            this.labelLink.Click += new EventHandler(this.LinkClick);
            this.labelContact.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelContact.AutoSize = true;
            this.labelContact.Location = new Point(3, 670);
            this.labelContact.Name = "label1";
            this.labelContact.Size = new Size(0x8e, 0x33);
            this.labelContact.TabIndex = 9;
            this.labelContact.Text = "Send crashing file to\r\nsupport@offset-demo.example\r\nThanks!";
            this.buttonClear.Location = new Point(5, 60);
            this.buttonClear.Name = "Clear";
            this.buttonClear.Size = new Size(0x49, 0x17);
            this.buttonClear.TabIndex = 3;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new EventHandler(this.ClearClick);
            // The panel starts with rectangle mode off and SetGriglia(true). The constructor later
            // copies that state into checkBoxGriglia.
            this.drawPanel.SetRectangleMode(false);
            this.drawPanel.Dock = DockStyle.Fill;
            this.drawPanel.SetGriglia(true);
            this.drawPanel.Location = new Point(0, 0);
            this.drawPanel.Name = "polyPanel1";
            this.drawPanel.Size = new Size(0x24a, 0x2f7);
            this.drawPanel.TabIndex = 0;
            // These poly5 dialogs serve OpenPolyFile and SavePolyFile; the txt dialogs below serve
            // ImportClick and ExportClick.
            this.savePolyDialog.DefaultExt = "poly5";
            this.savePolyDialog.Filter = "poly5|*.poly5";
            this.openPolyDialog.DefaultExt = "poly5";
            this.openPolyDialog.Filter = "poly5|*.poly5";
            // In Run mode the cycle advances one step every 500 ms.
            this.timerRun.Interval = 500;
            this.timerRun.Tick += new EventHandler(this.TimerTick);
            this.openTextDialog.DefaultExt = "txt";
            this.openTextDialog.Filter = "txt|*.txt";
            this.saveTextDialog.DefaultExt = "poly5";
            this.saveTextDialog.Filter = "txt|*.txt";
            this.buttonClip.Location = new Point(0x55, 60);
            this.buttonClip.Name = "clip";
            this.buttonClip.Size = new Size(0x49, 0x17);
            this.buttonClip.TabIndex = 0x13;
            this.buttonClip.Text = "Clip";
            this.buttonClip.UseVisualStyleBackColor = true;
            this.buttonClip.Click += new EventHandler(this.ClipClick);
            this.buttonDelFirst.Location = new Point(6, 0x24);
            this.buttonDelFirst.Name = "delFirst";
            this.buttonDelFirst.Size = new Size(0x49, 0x17);
            this.buttonDelFirst.TabIndex = 0x15;
            this.buttonDelFirst.Text = "Del First";
            this.buttonDelFirst.UseVisualStyleBackColor = true;
            this.buttonDelFirst.Click += new EventHandler(this.DelFirstClick);
            this.buttonDelLast.Location = new Point(0x55, 0x24);
            this.buttonDelLast.Name = "delLast";
            this.buttonDelLast.Size = new Size(0x49, 0x17);
            this.buttonDelLast.TabIndex = 20;
            this.buttonDelLast.Text = "Del Last";
            this.buttonDelLast.UseVisualStyleBackColor = true;
            this.buttonDelLast.Click += new EventHandler(this.DelLastClick);
            // The layout was set for an 8 by 16 font base, so controls rescale when the system
            // font differs.
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2f4, 0x2f9);
            base.Controls.Add(this.splitContainer);
            base.Name = "Form1";
            this.Text = "Offset Demo 6";
            // The form opens maximized, so the live drawPanel size is larger than the design size
            // set above. CreateRandomPolygon reads the live size.
            base.WindowState = FormWindowState.Maximized;
            // Resuming with false and calling PerformLayout on the containers that hold controls
            // applies the suspended layout in one pass.
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.groupBoxAngle.ResumeLayout(false);
            this.groupBoxAngle.PerformLayout();
            this.groupBoxBorder.ResumeLayout(false);
            this.groupBoxBorder.PerformLayout();
            this.groupBoxOffset.ResumeLayout(false);
            this.groupBoxOffset.PerformLayout();
            this.groupBoxRandom.ResumeLayout(false);
            this.groupBoxRandom.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Does nothing when GetPolygonCount() is 0, so HandleException can call it with nothing loaded and
        /// no dialog opens.
        /// </summary>
        private void ExportClick(object sender, EventArgs e)
        {
            if (this.drawPanel.GetPolygonCount() != 0)
            {
                // Clearing FileName keeps the dialog from prefilling the name chosen the last
                // time.
                this.saveTextDialog.FileName = string.Empty;
                if (this.saveTextDialog.ShowDialog() == DialogResult.OK)
                {
                    this.drawPanel.ExportText(this.saveTextDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Loads a text file through ImportText. Unlike OpenPolyFile it does not call ClearAll
        /// first, so whether older polygons stay depends on ImportText.
        /// </summary>
        private void ImportClick(object sender, EventArgs e)
        {
            this.openTextDialog.FileName = string.Empty;
            if (this.openTextDialog.ShowDialog() == DialogResult.OK)
            {
                this.drawPanel.ImportText(this.openTextDialog.FileName);
            }
        }

        /// <summary>
        /// Remainder 0 creates a random polygon, 1 offsets, 2 makes a broken border and 3 a
        /// continuous border. Starting at runStep 0, the ticks run create, offset, broken,
        /// continuous, create. Each later step works on the last polygon, which after a create is
        /// the new random one.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            switch ((this.runStep % 4))
            {
                case 1:
                    this.CalcolaOffsetLinea(null, null);
                    break;
                 
                case 2:
                    this.ElaborateBrokenBorder(null, null);
                    break;
                 
                case 3:
                    this.ElaborateContinuousBorder(null, null);
                    break;
                 
                default:
                    this.CreateRandomPolygon(null, null);
                    break;
            }
            this.runStep++;
        }

        /// <summary>
        /// Toggles the timer and then runs one step at once in both directions. Starting shows a
        /// first result without the 500 ms wait, and a click to stop still performs one more step.
        /// </summary>
        private void RunClick(object sender, EventArgs e)
        {
            this.timerRun.Enabled = !this.timerRun.Enabled;
            this.buttonRun.Text = this.timerRun.Enabled ? "Stop!" : "Run!";
            this.TimerTick(null, null);
        }

        /// <summary>
        /// Computes a continuous border of the last profile and times it; results go into
        /// drawPanel.borderShapes.
        /// </summary>
        private void ElaborateContinuousBorder(object sender, EventArgs e)
        {
            try
            {
                // Shows the wait cursor while this runs on the UI thread; Windows Forms resets
                // Cursor.Current when it next processes messages.
                Cursor.Current = Cursors.WaitCursor;
                // The 10.0 is overwritten by TryParse, which stores 0 when the text does not
                // parse.
                double result = 10.0;
                double.TryParse(this.textBoxBorderSize.Text, out result);
                // Magnitudes below 1 are raised to 1 with the sign kept, and the box shows the new
                // value. For example, "0.4" becomes 1, "-0.3" becomes -1, and unparsable text
                // gives 0, which becomes 1.
                if (Math.Abs(result) < 1.0)
                {
                    result = (result < 0.0) ? -1 : 1;
                    this.textBoxBorderSize.Text = result.ToString();
                }
                double num2 = -15.0;
                double.TryParse(this.textBoxAngle.Text, out num2);
                // Angles outside 0 to 90 degrees are reset to 15. Unparsable text gives 0, which
                // is inside the range and is kept.
                if ((num2 < 0.0) || (num2 > 90.0))
                {
                    num2 = 15.0;
                    this.textBoxAngle.Text = num2.ToString();
                }
                // The angle is multiplied by Constants.toRadian before it is passed to Elaborate.
                num2 = Constants.toRadian * num2;
                // With no polygon loaded, the method ends here, after the text boxes have been
                // clamped and rewritten.
                if (this.drawPanel.GetPolygonCount() != 0)
                {
                    // Only the most recently added polygon is processed.
                    PolygonalShape profileLast = this.drawPanel.GetPolygonAt(this.drawPanel.GetPolygonCount() - 1);
                    // Both result lists are cleared so that offset levels from an earlier run are
                    // not drawn together with the new border.
                    this.drawPanel.offsetLevels.Clear();
                    this.drawPanel.borderShapes.Clear();
                    // Forcing a collection before the start time is read makes it less likely that
                    // freeing the cleared results falls inside the measured interval.
                    GC.Collect();
                    int tickCount = Environment.TickCount;
                    // Border size and radian angle go in, and the border shapes are written
                    // straight into drawPanel.borderShapes.
                    OffsetPathMainClass.Elaborate(new PolygonWithHoles(profileLast), result, num2, this.drawPanel.borderShapes);
                    // Elapsed time in ms, kept in elapsedMilliseconds for display; Environment.TickCount resolution
                    // is about 10 to 16 ms, so short runs can show 0.
                    this.drawPanel.elapsedMilliseconds = Environment.TickCount - tickCount;
                    // Invalidate queues a repaint, so the panel draws the new results and time on
                    // its next paint.
                    this.drawPanel.Invalidate();
                }
            }
            catch (Exception exception)
            {
                this.HandleException(exception);
            }
        }

        /// <summary>
        /// Broken-border variant: the result comes back as pieces grouped by Line and
        /// each piece is wrapped in a PolygonWithHoles for drawing.
        /// </summary>
        private void ElaborateBrokenBorder(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                double result = 10.0;
                // Border size and angle are parsed and clamped exactly as in
                // ElaborateContinuousBorder, and the boxes are rewritten the same way.
                double.TryParse(this.textBoxBorderSize.Text, out result);
                if (Math.Abs(result) < 1.0)
                {
                    result = (result < 0.0) ? -1 : 1;
                    this.textBoxBorderSize.Text = result.ToString();
                }
                double num2 = -15.0;
                double.TryParse(this.textBoxAngle.Text, out num2);
                if ((num2 < 0.0) || (num2 > 90.0))
                {
                    num2 = 15.0;
                    this.textBoxAngle.Text = num2.ToString();
                }
                num2 = Constants.toRadian * num2;
                if (this.drawPanel.GetPolygonCount() != 0)
                {
                    PolygonalShape profileLast = this.drawPanel.GetPolygonAt(this.drawPanel.GetPolygonCount() - 1);
                    this.drawPanel.offsetLevels.Clear();
                    this.drawPanel.borderShapes.Clear();
                    GC.Collect();
                    int tickCount = Environment.TickCount;
                    // A new dictionary is made on each call; the Elaborate overload that takes it
                    // fills it with pieces grouped by Line.
                    Dictionary<Line, IList<Polygon>> dictionary = new Dictionary<Line, IList<Polygon>>();
                    PolygonWithHoles shape = new PolygonWithHoles(profileLast);
                    // Only the Elaborate call is timed; wrapping the pieces into drawPanel.borderShapes below
                    // is excluded from elapsedMilliseconds.
                    OffsetPathMainClass.Elaborate(shape, result, num2, dictionary);
                    this.drawPanel.elapsedMilliseconds = Environment.TickCount - tickCount;
                    // Dictionary enumeration order is not defined, so the order pieces are added
                    // to drawPanel.borderShapes may vary.
                    foreach (KeyValuePair<Line, IList<Polygon>> pair in dictionary)
                    {
                        IList<Polygon> list = pair.Value;
                        for (int i = 0; i < list.Count; i++)
                        {
                            // Each piece is wrapped on its own, so borderShapes holds one entry
                            // per piece rather than one per Line.
                            PolygonWithHoles item = new PolygonWithHoles(list[i]);
                            this.drawPanel.borderShapes.Add(item);
                        }
                    }
                    this.drawPanel.Invalidate();
                }
            }
            catch (Exception exception)
            {
                this.HandleException(exception);
            }
        }

        private void LinkClick(object sender, EventArgs e)
        {
            // Process.Start passes the address to the system's default handler.
            Process.Start("http://www.offset-demo.example/");
        }

        /// <summary>
        /// Offset of the last profile at the given distance, repeated times times; results go into
        /// drawPanel.offsetLevels.
        /// </summary>
        private void CalcolaOffsetLinea(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                double result = 10.0;
                // The offset distance is not clamped: unparsable text gives 0, which is passed on
                // as it stands, and negative values keep their sign.
                double.TryParse(this.textBoxOffsetSize.Text, out result);
                double num2 = -15.0;
                double.TryParse(this.textBoxAngle.Text, out num2);
                if ((num2 < 0.0) || (num2 > 90.0))
                {
                    num2 = 15.0;
                    this.textBoxAngle.Text = num2.ToString();
                }
                num2 = Constants.toRadian * num2;
                // The 1 is overwritten by TryParse, which gives 0 on failure. Negative counts
                // become 0 and the box is rewritten, so "-3" is shown as "0".
                int times = 1;
                int.TryParse(this.textBoxOffsetTimes.Text, out times);
                if (times < 0)
                {
                    times = 0;
                    this.textBoxOffsetTimes.Text = times.ToString();
                }
                if (this.drawPanel.GetPolygonCount() != 0)
                {
                    PolygonalShape shape = this.drawPanel.GetPolygonAt(this.drawPanel.GetPolygonCount() - 1);
                    this.drawPanel.offsetLevels.Clear();
                    this.drawPanel.borderShapes.Clear();
                    GC.Collect();
                    int tickCount = Environment.TickCount;
                    // This overload takes the repeat count before the angle, and its results go
                    // into drawPanel.offsetLevels rather than borderShapes.
                    OffsetPathMainClass.Elaborate(new PolygonWithHoles(shape), result, times, num2, this.drawPanel.offsetLevels);
                    this.drawPanel.elapsedMilliseconds = Environment.TickCount - tickCount;
                    this.drawPanel.Invalidate();
                }
            }
            catch (Exception exception)
            {
                this.HandleException(exception);
            }
        }

        private void CreateRandomPolygon(object sender, EventArgs e)
        {
            // Reads the panel's live size, which changes with the window.
            Size size = this.drawPanel.Size;
            size.Width = (int) (size.Width * 0.9);
            size.Height = (int) (size.Height * 0.9);
            // Integer division truncates toward zero before the cast, giving a box centred on the
            // origin. For a 586 by 759 panel, 90% gives 527 by 683 and the box runs from (-263,
            // -341) to (263, 341).
            Box bounds = new Box((double) (-size.Width / 2), (double) (-size.Height / 2), (double) (size.Width / 2), (double) (size.Height / 2));
            Polygon shape = new Polygon();
            int result = 100;
            // Failed parse gives 0, not 100, and that count goes to CreateRandom for both counts.
            int.TryParse(this.textBoxPointCount.Text, out result);
            shape.CreateRandom(bounds, result, result);
            // num2 counts indices for which IsConcaveVertex is true but is never read afterwards.
            int num2 = 0;
            for (int i = 0; i < shape.GetListaLineaArco().Count; i++)
            {
                if (shape.IsConcaveVertex(i))
                {
                    num2++;
                }
            }
            // ClearAll runs after the polygon is built, so the random polygon becomes the only
            // polygon held and therefore the last one the other steps use.
            this.drawPanel.ClearAll();
            this.drawPanel.PlotPolygon(new PolygonWithHoles(shape));
        }

        private void ClearClick(object sender, EventArgs e)
        {
            // Invalidate follows ClearAll so the emptied panel is redrawn at once.
            this.drawPanel.ClearAll();
            this.drawPanel.Invalidate();
        }

        private void OpenPolyFile(object sender, EventArgs e)
        {
            this.openPolyDialog.FileName = string.Empty;
            if (this.openPolyDialog.ShowDialog() == DialogResult.OK)
            {
                // ClearAll runs only after the user confirms, so cancelling keeps the current
                // polygons.
                this.drawPanel.ClearAll();
                this.drawPanel.LoadPolyFile(this.openPolyDialog.FileName);
            }
        }

        private void SavePolyFile(object sender, EventArgs e)
        {
            this.savePolyDialog.FileName = string.Empty;
            if (this.savePolyDialog.ShowDialog() == DialogResult.OK)
            {
                // The panel writes the poly5 file itself; nothing is cleared or redrawn.
                this.drawPanel.SavePolyFile(this.savePolyDialog.FileName);
            }
        }

        public Form2()
        {
            // This must come first, because the next two lines read drawPanel, which is null until
            // InitializeComponents creates it.
            this.InitializeComponents();
            // Wheel events reaching the form are handed to the panel's zoom handler.
            this.MouseWheel += new MouseEventHandler(this.drawPanel.ZoomOnWheel);
            // Setting Checked raises CheckedChanged when the value changes, which calls SetGriglia
            // again with the value the panel already has.
            this.checkBoxGriglia.Checked = this.drawPanel.IsGrigliaAbilitata();
        }
    }
}
