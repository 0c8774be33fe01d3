using System.Drawing;
using System.Windows.Forms;

namespace PocketCTL
{
    partial class FormWindowsCTL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxPort = new ComboBox();
            this.buttonConnect = new Button();
            this.buttonDisconnect = new Button();
            this.checkBoxUTC = new CheckBox();
            this.labelOffset = new Label();
            this.numericUpDownOffset = new NumericUpDown();
            this.labelLogger = new Label();
            this.labelLoggerTime = new Label();
            this.labelBattery = new Label();
            this.labelID = new Label();
            this.textBoxID = new TextBox();
            this.buttonSetID = new Button();
            this.labelUnits = new Label();
            this.textBoxUnits = new TextBox();
            this.labelMode = new Label();
            this.textBoxMode = new TextBox();
            this.labelRefLevel = new Label();
            this.textBoxRefLevel = new TextBox();
            this.labelSensitivity = new Label();
            this.textBoxSensitivity = new TextBox();
            this.labelInputType = new Label();
            this.textBoxInputType = new TextBox();
            this.labelScale = new Label();
            this.textBoxScale = new TextBox();
            this.labelGradient = new Label();
            this.textBoxGradient = new TextBox();
            this.labelIntercept = new Label();
            this.textBoxIntercept = new TextBox();
            this.buttonWrite = new Button();
            this.buttonMBGL = new Button();
            this.buttonMAD = new Button();
            this.buttonReadLevel = new Button();
            this.labelLevel = new Label();
            this.buttonColour = new Button();
            this.labelStart = new Label();
            this.dateTimePickerStart = new DateTimePicker();
            this.dataGridViewPhases = new DataGridView();
            this.ColumnCount = new DataGridViewTextBoxColumn();
            this.ColumnInterval = new DataGridViewTextBoxColumn();
            this.buttonSchedule = new Button();
            this.buttonSync = new Button();
            this.buttonBattery = new Button();
            this.buttonStop = new Button();
            this.buttonClear = new Button();
            this.buttonUpload = new Button();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.timerNudge = new Timer(this.components);
            this.colorDialog = new ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPhases)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            this.comboBoxPort.Location = new Point(12, 12);
            this.comboBoxPort.Size = new Size(160, 21);
            this.comboBoxPort.Name = "comboBoxPort";
            this.buttonConnect.Location = new Point(180, 11);
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            this.buttonDisconnect.Location = new Point(260, 11);
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            this.checkBoxUTC.AutoSize = true;
            this.checkBoxUTC.Location = new Point(350, 14);
            this.checkBoxUTC.Text = "Use UTC";
            this.checkBoxUTC.Name = "checkBoxUTC";
            this.checkBoxUTC.CheckedChanged += new System.EventHandler(this.checkBoxUTC_CheckedChanged);
            this.labelOffset.AutoSize = true;
            this.labelOffset.Location = new Point(430, 15);
            this.labelOffset.Text = "Upload offset (s)";
            this.labelOffset.Name = "labelOffset";
            this.numericUpDownOffset.Location = new Point(540, 12);
            this.numericUpDownOffset.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numericUpDownOffset.Minimum = new decimal(new int[] { 86400, 0, 0, -2147483648 });
            this.numericUpDownOffset.Size = new Size(80, 20);
            this.numericUpDownOffset.Name = "numericUpDownOffset";
            this.numericUpDownOffset.ValueChanged += new System.EventHandler(this.numericUpDownOffset_ValueChanged);
            this.labelLogger.Location = new Point(12, 45);
            this.labelLogger.Size = new Size(300, 30);
            this.labelLogger.Name = "labelLogger";
            this.labelLoggerTime.Location = new Point(330, 45);
            this.labelLoggerTime.Size = new Size(290, 15);
            this.labelLoggerTime.Name = "labelLoggerTime";
            this.labelBattery.Location = new Point(330, 62);
            this.labelBattery.Size = new Size(290, 15);
            this.labelBattery.Name = "labelBattery";
            this.labelID.AutoSize = true;
            this.labelID.Location = new Point(12, 91);
            this.labelID.Text = "ID";
            this.labelID.Name = "labelID";
            this.textBoxID.Location = new Point(110, 88);
            this.textBoxID.Name = "textBoxID";
            this.buttonSetID.Location = new Point(220, 87);
            this.buttonSetID.Text = "Set ID";
            this.buttonSetID.Name = "buttonSetID";
            this.buttonSetID.Click += new System.EventHandler(this.buttonSetID_Click);
            this.labelUnits.AutoSize = true;
            this.labelUnits.Location = new Point(12, 118);
            this.labelUnits.Text = "Units";
            this.labelUnits.Name = "labelUnits";
            this.textBoxUnits.Location = new Point(110, 115);
            this.textBoxUnits.Name = "textBoxUnits";
            this.labelMode.AutoSize = true;
            this.labelMode.Location = new Point(12, 145);
            this.labelMode.Text = "Mode";
            this.labelMode.Name = "labelMode";
            this.textBoxMode.Location = new Point(110, 142);
            this.textBoxMode.Name = "textBoxMode";
            this.labelRefLevel.AutoSize = true;
            this.labelRefLevel.Location = new Point(12, 172);
            this.labelRefLevel.Text = "Reference level";
            this.labelRefLevel.Name = "labelRefLevel";
            this.textBoxRefLevel.Location = new Point(110, 169);
            this.textBoxRefLevel.Name = "textBoxRefLevel";
            this.labelSensitivity.AutoSize = true;
            this.labelSensitivity.Location = new Point(12, 199);
            this.labelSensitivity.Text = "Sensitivity";
            this.labelSensitivity.Name = "labelSensitivity";
            this.textBoxSensitivity.Location = new Point(110, 196);
            this.textBoxSensitivity.Name = "textBoxSensitivity";
            this.labelInputType.AutoSize = true;
            this.labelInputType.Location = new Point(12, 226);
            this.labelInputType.Text = "Input type";
            this.labelInputType.Name = "labelInputType";
            this.textBoxInputType.Location = new Point(110, 223);
            this.textBoxInputType.Name = "textBoxInputType";
            this.labelScale.AutoSize = true;
            this.labelScale.Location = new Point(12, 253);
            this.labelScale.Text = "Scale factor";
            this.labelScale.Name = "labelScale";
            this.textBoxScale.Location = new Point(110, 250);
            this.textBoxScale.Name = "textBoxScale";
            this.labelGradient.AutoSize = true;
            this.labelGradient.Location = new Point(12, 280);
            this.labelGradient.Text = "Gradient";
            this.labelGradient.Name = "labelGradient";
            this.textBoxGradient.Location = new Point(110, 277);
            this.textBoxGradient.Name = "textBoxGradient";
            this.labelIntercept.AutoSize = true;
            this.labelIntercept.Location = new Point(12, 307);
            this.labelIntercept.Text = "Intercept";
            this.labelIntercept.Name = "labelIntercept";
            this.textBoxIntercept.Location = new Point(110, 304);
            this.textBoxIntercept.Name = "textBoxIntercept";
            this.buttonWrite.Location = new Point(110, 331);
            this.buttonWrite.Text = "Write";
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            this.buttonMBGL.Location = new Point(12, 363);
            this.buttonMBGL.Text = "mBGL";
            this.buttonMBGL.Name = "buttonMBGL";
            this.buttonMBGL.Click += new System.EventHandler(this.buttonMBGL_Click);
            this.buttonMAD.Location = new Point(92, 363);
            this.buttonMAD.Text = "mAD";
            this.buttonMAD.Name = "buttonMAD";
            this.buttonMAD.Click += new System.EventHandler(this.buttonMAD_Click);
            this.buttonReadLevel.Location = new Point(172, 363);
            this.buttonReadLevel.Text = "Read level";
            this.buttonReadLevel.Name = "buttonReadLevel";
            this.buttonReadLevel.Click += new System.EventHandler(this.buttonReadLevel_Click);
            this.labelLevel.Location = new Point(12, 395);
            this.labelLevel.Size = new Size(300, 15);
            this.labelLevel.Name = "labelLevel";
            this.buttonColour.Location = new Point(12, 417);
            this.buttonColour.Text = "Colour";
            this.buttonColour.Name = "buttonColour";
            this.buttonColour.Click += new System.EventHandler(this.buttonColour_Click);
            this.labelStart.AutoSize = true;
            this.labelStart.Location = new Point(330, 91);
            this.labelStart.Text = "Start";
            this.labelStart.Name = "labelStart";
            this.dateTimePickerStart.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new Point(380, 88);
            this.dateTimePickerStart.Size = new Size(160, 20);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dataGridViewPhases.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnCount,
            this.ColumnInterval});
            this.dataGridViewPhases.Location = new Point(330, 115);
            this.dataGridViewPhases.Size = new Size(290, 150);
            this.dataGridViewPhases.Name = "dataGridViewPhases";
            this.ColumnCount.HeaderText = "Readings";
            this.ColumnCount.Name = "ColumnCount";
            this.ColumnInterval.HeaderText = "Interval (s)";
            this.ColumnInterval.Name = "ColumnInterval";
            this.buttonSchedule.Location = new Point(330, 272);
            this.buttonSchedule.Size = new Size(100, 23);
            this.buttonSchedule.Text = "Write schedule";
            this.buttonSchedule.Name = "buttonSchedule";
            this.buttonSchedule.Click += new System.EventHandler(this.buttonSchedule_Click);
            this.buttonSync.Location = new Point(330, 302);
            this.buttonSync.Text = "Sync clock";
            this.buttonSync.Name = "buttonSync";
            this.buttonSync.Click += new System.EventHandler(this.buttonSync_Click);
            this.buttonBattery.Location = new Point(415, 302);
            this.buttonBattery.Text = "New battery";
            this.buttonBattery.Name = "buttonBattery";
            this.buttonBattery.Click += new System.EventHandler(this.buttonBattery_Click);
            this.buttonStop.Location = new Point(330, 332);
            this.buttonStop.Text = "Stop";
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            this.buttonClear.Location = new Point(415, 332);
            this.buttonClear.Text = "Clear";
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.buttonUpload.Location = new Point(330, 362);
            this.buttonUpload.Text = "Upload";
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Name = "statusStrip";
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.timerNudge.Enabled = true;
            this.timerNudge.Interval = 1000;
            this.timerNudge.Tick += new System.EventHandler(this.timerNudge_Tick);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(634, 471);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonBattery);
            this.Controls.Add(this.buttonSync);
            this.Controls.Add(this.buttonSchedule);
            this.Controls.Add(this.dataGridViewPhases);
            this.Controls.Add(this.dateTimePickerStart);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.buttonColour);
            this.Controls.Add(this.labelLevel);
            this.Controls.Add(this.buttonReadLevel);
            this.Controls.Add(this.buttonMAD);
            this.Controls.Add(this.buttonMBGL);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.textBoxIntercept);
            this.Controls.Add(this.labelIntercept);
            this.Controls.Add(this.textBoxGradient);
            this.Controls.Add(this.labelGradient);
            this.Controls.Add(this.textBoxScale);
            this.Controls.Add(this.labelScale);
            this.Controls.Add(this.textBoxInputType);
            this.Controls.Add(this.labelInputType);
            this.Controls.Add(this.textBoxSensitivity);
            this.Controls.Add(this.labelSensitivity);
            this.Controls.Add(this.textBoxRefLevel);
            this.Controls.Add(this.labelRefLevel);
            this.Controls.Add(this.textBoxMode);
            this.Controls.Add(this.labelMode);
            this.Controls.Add(this.textBoxUnits);
            this.Controls.Add(this.labelUnits);
            this.Controls.Add(this.buttonSetID);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.labelBattery);
            this.Controls.Add(this.labelLoggerTime);
            this.Controls.Add(this.labelLogger);
            this.Controls.Add(this.numericUpDownOffset);
            this.Controls.Add(this.labelOffset);
            this.Controls.Add(this.checkBoxUTC);
            this.Controls.Add(this.buttonDisconnect);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.comboBoxPort);
            this.Name = "FormWindowsCTL";
            this.Text = "PocketCTL";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPhases)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComboBox comboBoxPort;
        private Button buttonConnect;
        private Button buttonDisconnect;
        private CheckBox checkBoxUTC;
        private Label labelOffset;
        private NumericUpDown numericUpDownOffset;
        private Label labelLogger;
        private Label labelLoggerTime;
        private Label labelBattery;
        private Label labelID;
        private TextBox textBoxID;
        private Button buttonSetID;
        private Label labelUnits;
        private TextBox textBoxUnits;
        private Label labelMode;
        private TextBox textBoxMode;
        private Label labelRefLevel;
        private TextBox textBoxRefLevel;
        private Label labelSensitivity;
        private TextBox textBoxSensitivity;
        private Label labelInputType;
        private TextBox textBoxInputType;
        private Label labelScale;
        private TextBox textBoxScale;
        private Label labelGradient;
        private TextBox textBoxGradient;
        private Label labelIntercept;
        private TextBox textBoxIntercept;
        private Button buttonWrite;
        private Button buttonMBGL;
        private Button buttonMAD;
        private Button buttonReadLevel;
        private Label labelLevel;
        private Button buttonColour;
        private Label labelStart;
        private DateTimePicker dateTimePickerStart;
        private DataGridView dataGridViewPhases;
        private DataGridViewTextBoxColumn ColumnCount;
        private DataGridViewTextBoxColumn ColumnInterval;
        private Button buttonSchedule;
        private Button buttonSync;
        private Button buttonBattery;
        private Button buttonStop;
        private Button buttonClear;
        private Button buttonUpload;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private Timer timerNudge;
        private ColorDialog colorDialog;
    }
}
