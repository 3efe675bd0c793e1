namespace CalibrationTools
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grp_Source = new System.Windows.Forms.GroupBox();
            this.grp_Standard = new System.Windows.Forms.GroupBox();
            this.grp_Meter = new System.Windows.Forms.GroupBox();
            this.grp_Calibration = new System.Windows.Forms.GroupBox();
            this.lbl_IP = new System.Windows.Forms.Label();
            this.txt_IP = new System.Windows.Forms.TextBox();
            this.lbl_Port = new System.Windows.Forms.Label();
            this.txt_Port = new System.Windows.Forms.TextBox();
            this.btn_Connect = new System.Windows.Forms.Button();
            this.btn_Measurement = new System.Windows.Forms.Button();
            this.btn_ReadStandard = new System.Windows.Forms.Button();
            this.lbl_Voltage = new System.Windows.Forms.Label();
            this.txt_Voltage = new System.Windows.Forms.TextBox();
            this.lbl_Current = new System.Windows.Forms.Label();
            this.txt_Current = new System.Windows.Forms.TextBox();
            this.lbl_Angle = new System.Windows.Forms.Label();
            this.txt_Angle = new System.Windows.Forms.TextBox();
            this.lbl_Frequency = new System.Windows.Forms.Label();
            this.txt_Frequency = new System.Windows.Forms.TextBox();
            this.btn_Shengyuan = new System.Windows.Forms.Button();
            this.btn_AmplitudeUpdate = new System.Windows.Forms.Button();
            this.btn_RateUpdate = new System.Windows.Forms.Button();
            this.com_WiringType = new System.Windows.Forms.ComboBox();
            this.btn_SetWiring = new System.Windows.Forms.Button();
            this.txt_VoltageLevel = new System.Windows.Forms.TextBox();
            this.btn_VoltageLevel = new System.Windows.Forms.Button();
            this.txt_CurrentLevel = new System.Windows.Forms.TextBox();
            this.btn_CurrentLevel = new System.Windows.Forms.Button();
            this.chk_Frequency = new System.Windows.Forms.CheckBox();
            this.chk_Range = new System.Windows.Forms.CheckBox();
            this.chk_Phase = new System.Windows.Forms.CheckBox();
            this.btn_StartPower = new System.Windows.Forms.Button();
            this.com_PhaseType = new System.Windows.Forms.ComboBox();
            this.lbl_DeviceVoltage = new System.Windows.Forms.Label();
            this.txt_DeviceVoltage = new System.Windows.Forms.TextBox();
            this.lbl_DeviceCurrent = new System.Windows.Forms.Label();
            this.txt_DeviceCurrent = new System.Windows.Forms.TextBox();
            this.lbl_DevicePower = new System.Windows.Forms.Label();
            this.txt_DevicePower = new System.Windows.Forms.TextBox();
            this.lbl_Ua = new System.Windows.Forms.Label();
            this.txtUa = new System.Windows.Forms.TextBox();
            this.lbl_Ub = new System.Windows.Forms.Label();
            this.txtUb = new System.Windows.Forms.TextBox();
            this.lbl_Uc = new System.Windows.Forms.Label();
            this.txtUc = new System.Windows.Forms.TextBox();
            this.lbl_Ia = new System.Windows.Forms.Label();
            this.txtIa = new System.Windows.Forms.TextBox();
            this.lbl_Ib = new System.Windows.Forms.Label();
            this.txtIb = new System.Windows.Forms.TextBox();
            this.lbl_Ic = new System.Windows.Forms.Label();
            this.txtIc = new System.Windows.Forms.TextBox();
            this.lbl_Pa = new System.Windows.Forms.Label();
            this.txtPaPower = new System.Windows.Forms.TextBox();
            this.lbl_Pb = new System.Windows.Forms.Label();
            this.txtPbPower = new System.Windows.Forms.TextBox();
            this.lbl_Pc = new System.Windows.Forms.Label();
            this.txtPcPower = new System.Windows.Forms.TextBox();
            this.lbl_Qa = new System.Windows.Forms.Label();
            this.txtQaPower = new System.Windows.Forms.TextBox();
            this.lbl_Qb = new System.Windows.Forms.Label();
            this.txtQbPower = new System.Windows.Forms.TextBox();
            this.lbl_Qc = new System.Windows.Forms.Label();
            this.txtQcPower = new System.Windows.Forms.TextBox();
            this.lbl_PortName = new System.Windows.Forms.Label();
            this.txt_PortName = new System.Windows.Forms.TextBox();
            this.lbl_BaudRate = new System.Windows.Forms.Label();
            this.txt_BaudRate = new System.Windows.Forms.TextBox();
            this.btn_OpenPort = new System.Windows.Forms.Button();
            this.lbl_NodeAddress = new System.Windows.Forms.Label();
            this.txt_NodeAddress = new System.Windows.Forms.TextBox();
            this.btn_SetNodeAddress = new System.Windows.Forms.Button();
            this.btn_Clear = new System.Windows.Forms.Button();
            this.btn_OpenCalibrated = new System.Windows.Forms.Button();
            this.btn_CloseCalibrated = new System.Windows.Forms.Button();
            this.lbl_MeterConst = new System.Windows.Forms.Label();
            this.txt_MeterConst = new System.Windows.Forms.TextBox();
            this.lbl_BasicCurrent = new System.Windows.Forms.Label();
            this.txt_BasicCurrent = new System.Windows.Forms.TextBox();
            this.btn_ParaSet = new System.Windows.Forms.Button();
            this.btn_ReadVoltage = new System.Windows.Forms.Button();
            this.btn_ReadCurrent = new System.Windows.Forms.Button();
            this.btn_ReadActivePower = new System.Windows.Forms.Button();
            this.btn_ReactivePower = new System.Windows.Forms.Button();
            this.lbl_HexData = new System.Windows.Forms.Label();
            this.txt_HexData = new System.Windows.Forms.TextBox();
            this.btn_ReadAVoltage = new System.Windows.Forms.Button();
            this.btn_Test = new System.Windows.Forms.Button();
            this.btn_Test1 = new System.Windows.Forms.Button();
            this.btn_Calibration1 = new System.Windows.Forms.Button();
            this.btn_Calibration2 = new System.Windows.Forms.Button();
            this.btn_Calibration3 = new System.Windows.Forms.Button();
            this.btn_Calibration4 = new System.Windows.Forms.Button();
            this.btn_Calibration5 = new System.Windows.Forms.Button();
            this.btn_Calibration6 = new System.Windows.Forms.Button();
            this.btn_Calibration7 = new System.Windows.Forms.Button();
            this.btn_Calibration9 = new System.Windows.Forms.Button();
            this.btn_StandardCalibrated = new System.Windows.Forms.Button();
            this.rtb_Output = new System.Windows.Forms.RichTextBox();
            this.timer_Serial = new System.Windows.Forms.Timer(this.components);
            this.serialPort = new System.IO.Ports.SerialPort(this.components);
            this.grp_Source.SuspendLayout();
            this.grp_Standard.SuspendLayout();
            this.grp_Meter.SuspendLayout();
            this.grp_Calibration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Source
            // 
            this.grp_Source.Controls.Add(this.lbl_IP);
            this.grp_Source.Controls.Add(this.txt_IP);
            this.grp_Source.Controls.Add(this.lbl_Port);
            this.grp_Source.Controls.Add(this.txt_Port);
            this.grp_Source.Controls.Add(this.btn_Connect);
            this.grp_Source.Controls.Add(this.btn_Measurement);
            this.grp_Source.Controls.Add(this.btn_ReadStandard);
            this.grp_Source.Controls.Add(this.lbl_Voltage);
            this.grp_Source.Controls.Add(this.txt_Voltage);
            this.grp_Source.Controls.Add(this.lbl_Current);
            this.grp_Source.Controls.Add(this.txt_Current);
            this.grp_Source.Controls.Add(this.lbl_Angle);
            this.grp_Source.Controls.Add(this.txt_Angle);
            this.grp_Source.Controls.Add(this.lbl_Frequency);
            this.grp_Source.Controls.Add(this.txt_Frequency);
            this.grp_Source.Controls.Add(this.btn_Shengyuan);
            this.grp_Source.Controls.Add(this.btn_AmplitudeUpdate);
            this.grp_Source.Controls.Add(this.btn_RateUpdate);
            this.grp_Source.Controls.Add(this.com_WiringType);
            this.grp_Source.Controls.Add(this.btn_SetWiring);
            this.grp_Source.Controls.Add(this.txt_VoltageLevel);
            this.grp_Source.Controls.Add(this.btn_VoltageLevel);
            this.grp_Source.Controls.Add(this.txt_CurrentLevel);
            this.grp_Source.Controls.Add(this.btn_CurrentLevel);
            this.grp_Source.Controls.Add(this.chk_Frequency);
            this.grp_Source.Controls.Add(this.chk_Range);
            this.grp_Source.Controls.Add(this.chk_Phase);
            this.grp_Source.Controls.Add(this.btn_StartPower);
            this.grp_Source.Location = new System.Drawing.Point(12, 12);
            this.grp_Source.Name = "grp_Source";
            this.grp_Source.Size = new System.Drawing.Size(570, 250);
            this.grp_Source.Text = "功率源";
            // 
            // grp_Standard
            // 
            this.grp_Standard.Controls.Add(this.com_PhaseType);
            this.grp_Standard.Controls.Add(this.lbl_DeviceVoltage);
            this.grp_Standard.Controls.Add(this.txt_DeviceVoltage);
            this.grp_Standard.Controls.Add(this.lbl_DeviceCurrent);
            this.grp_Standard.Controls.Add(this.txt_DeviceCurrent);
            this.grp_Standard.Controls.Add(this.lbl_DevicePower);
            this.grp_Standard.Controls.Add(this.txt_DevicePower);
            this.grp_Standard.Controls.Add(this.lbl_Ua);
            this.grp_Standard.Controls.Add(this.txtUa);
            this.grp_Standard.Controls.Add(this.lbl_Ub);
            this.grp_Standard.Controls.Add(this.txtUb);
            this.grp_Standard.Controls.Add(this.lbl_Uc);
            this.grp_Standard.Controls.Add(this.txtUc);
            this.grp_Standard.Controls.Add(this.lbl_Ia);
            this.grp_Standard.Controls.Add(this.txtIa);
            this.grp_Standard.Controls.Add(this.lbl_Ib);
            this.grp_Standard.Controls.Add(this.txtIb);
            this.grp_Standard.Controls.Add(this.lbl_Ic);
            this.grp_Standard.Controls.Add(this.txtIc);
            this.grp_Standard.Controls.Add(this.lbl_Pa);
            this.grp_Standard.Controls.Add(this.txtPaPower);
            this.grp_Standard.Controls.Add(this.lbl_Pb);
            this.grp_Standard.Controls.Add(this.txtPbPower);
            this.grp_Standard.Controls.Add(this.lbl_Pc);
            this.grp_Standard.Controls.Add(this.txtPcPower);
            this.grp_Standard.Controls.Add(this.lbl_Qa);
            this.grp_Standard.Controls.Add(this.txtQaPower);
            this.grp_Standard.Controls.Add(this.lbl_Qb);
            this.grp_Standard.Controls.Add(this.txtQbPower);
            this.grp_Standard.Controls.Add(this.lbl_Qc);
            this.grp_Standard.Controls.Add(this.txtQcPower);
            this.grp_Standard.Location = new System.Drawing.Point(12, 268);
            this.grp_Standard.Name = "grp_Standard";
            this.grp_Standard.Size = new System.Drawing.Size(570, 190);
            this.grp_Standard.Text = "标准表";
            // 
            // grp_Meter
            // 
            this.grp_Meter.Controls.Add(this.lbl_PortName);
            this.grp_Meter.Controls.Add(this.txt_PortName);
            this.grp_Meter.Controls.Add(this.lbl_BaudRate);
            this.grp_Meter.Controls.Add(this.txt_BaudRate);
            this.grp_Meter.Controls.Add(this.btn_OpenPort);
            this.grp_Meter.Controls.Add(this.lbl_NodeAddress);
            this.grp_Meter.Controls.Add(this.txt_NodeAddress);
            this.grp_Meter.Controls.Add(this.btn_SetNodeAddress);
            this.grp_Meter.Controls.Add(this.btn_Clear);
            this.grp_Meter.Controls.Add(this.btn_OpenCalibrated);
            this.grp_Meter.Controls.Add(this.btn_CloseCalibrated);
            this.grp_Meter.Controls.Add(this.lbl_MeterConst);
            this.grp_Meter.Controls.Add(this.txt_MeterConst);
            this.grp_Meter.Controls.Add(this.lbl_BasicCurrent);
            this.grp_Meter.Controls.Add(this.txt_BasicCurrent);
            this.grp_Meter.Controls.Add(this.btn_ParaSet);
            this.grp_Meter.Controls.Add(this.btn_ReadVoltage);
            this.grp_Meter.Controls.Add(this.btn_ReadCurrent);
            this.grp_Meter.Controls.Add(this.btn_ReadActivePower);
            this.grp_Meter.Controls.Add(this.btn_ReactivePower);
            this.grp_Meter.Controls.Add(this.lbl_HexData);
            this.grp_Meter.Controls.Add(this.txt_HexData);
            this.grp_Meter.Controls.Add(this.btn_ReadAVoltage);
            this.grp_Meter.Controls.Add(this.btn_Test);
            this.grp_Meter.Controls.Add(this.btn_Test1);
            this.grp_Meter.Location = new System.Drawing.Point(590, 12);
            this.grp_Meter.Name = "grp_Meter";
            this.grp_Meter.Size = new System.Drawing.Size(578, 250);
            this.grp_Meter.Text = "被校表";
            // 
            // grp_Calibration
            // 
            this.grp_Calibration.Controls.Add(this.btn_Calibration1);
            this.grp_Calibration.Controls.Add(this.btn_Calibration2);
            this.grp_Calibration.Controls.Add(this.btn_Calibration3);
            this.grp_Calibration.Controls.Add(this.btn_Calibration4);
            this.grp_Calibration.Controls.Add(this.btn_Calibration5);
            this.grp_Calibration.Controls.Add(this.btn_Calibration6);
            this.grp_Calibration.Controls.Add(this.btn_Calibration7);
            this.grp_Calibration.Controls.Add(this.btn_Calibration9);
            this.grp_Calibration.Controls.Add(this.btn_StandardCalibrated);
            this.grp_Calibration.Location = new System.Drawing.Point(590, 268);
            this.grp_Calibration.Name = "grp_Calibration";
            this.grp_Calibration.Size = new System.Drawing.Size(578, 190);
            this.grp_Calibration.Text = "校准";
            // 
            // lbl_IP
            // 
            this.lbl_IP.Location = new System.Drawing.Point(10, 28);
            this.lbl_IP.Name = "lbl_IP";
            this.lbl_IP.Size = new System.Drawing.Size(30, 20);
            this.lbl_IP.Text = "IP";
            // 
            // txt_IP
            // 
            this.txt_IP.Location = new System.Drawing.Point(40, 25);
            this.txt_IP.Name = "txt_IP";
            this.txt_IP.Size = new System.Drawing.Size(110, 23);
            this.txt_IP.Text = "127.0.0.1";
            // 
            // lbl_Port
            // 
            this.lbl_Port.Location = new System.Drawing.Point(160, 28);
            this.lbl_Port.Name = "lbl_Port";
            this.lbl_Port.Size = new System.Drawing.Size(40, 20);
            this.lbl_Port.Text = "端口";
            // 
            // txt_Port
            // 
            this.txt_Port.Location = new System.Drawing.Point(200, 25);
            this.txt_Port.Name = "txt_Port";
            this.txt_Port.Size = new System.Drawing.Size(60, 23);
            this.txt_Port.Text = "10001";
            // 
            // btn_Connect
            // 
            this.btn_Connect.Location = new System.Drawing.Point(270, 24);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(80, 25);
            this.btn_Connect.Text = "连接";
            this.btn_Connect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // btn_Measurement
            // 
            this.btn_Measurement.Location = new System.Drawing.Point(360, 24);
            this.btn_Measurement.Name = "btn_Measurement";
            this.btn_Measurement.Size = new System.Drawing.Size(90, 25);
            this.btn_Measurement.Text = "单表检测";
            this.btn_Measurement.Click += new System.EventHandler(this.btn_Measurement_Click);
            // 
            // btn_ReadStandard
            // 
            this.btn_ReadStandard.Location = new System.Drawing.Point(460, 24);
            this.btn_ReadStandard.Name = "btn_ReadStandard";
            this.btn_ReadStandard.Size = new System.Drawing.Size(90, 25);
            this.btn_ReadStandard.Text = "读标准表";
            this.btn_ReadStandard.Click += new System.EventHandler(this.btn_ReadStandard_Click);
            // 
            // lbl_Voltage
            // 
            this.lbl_Voltage.Location = new System.Drawing.Point(10, 63);
            this.lbl_Voltage.Name = "lbl_Voltage";
            this.lbl_Voltage.Size = new System.Drawing.Size(60, 20);
            this.lbl_Voltage.Text = "电压(V)";
            // 
            // txt_Voltage
            // 
            this.txt_Voltage.Location = new System.Drawing.Point(70, 60);
            this.txt_Voltage.Name = "txt_Voltage";
            this.txt_Voltage.Size = new System.Drawing.Size(60, 23);
            this.txt_Voltage.Text = "220";
            // 
            // lbl_Current
            // 
            this.lbl_Current.Location = new System.Drawing.Point(140, 63);
            this.lbl_Current.Name = "lbl_Current";
            this.lbl_Current.Size = new System.Drawing.Size(60, 20);
            this.lbl_Current.Text = "电流(A)";
            // 
            // txt_Current
            // 
            this.txt_Current.Location = new System.Drawing.Point(200, 60);
            this.txt_Current.Name = "txt_Current";
            this.txt_Current.Size = new System.Drawing.Size(60, 23);
            this.txt_Current.Text = "5";
            // 
            // lbl_Angle
            // 
            this.lbl_Angle.Location = new System.Drawing.Point(270, 63);
            this.lbl_Angle.Name = "lbl_Angle";
            this.lbl_Angle.Size = new System.Drawing.Size(60, 20);
            this.lbl_Angle.Text = "角度φ(°)";
            // 
            // txt_Angle
            // 
            this.txt_Angle.Location = new System.Drawing.Point(330, 60);
            this.txt_Angle.Name = "txt_Angle";
            this.txt_Angle.Size = new System.Drawing.Size(60, 23);
            this.txt_Angle.Text = "60";
            // 
            // lbl_Frequency
            // 
            this.lbl_Frequency.Location = new System.Drawing.Point(400, 63);
            this.lbl_Frequency.Name = "lbl_Frequency";
            this.lbl_Frequency.Size = new System.Drawing.Size(60, 20);
            this.lbl_Frequency.Text = "频率(Hz)";
            // 
            // txt_Frequency
            // 
            this.txt_Frequency.Location = new System.Drawing.Point(460, 60);
            this.txt_Frequency.Name = "txt_Frequency";
            this.txt_Frequency.Size = new System.Drawing.Size(60, 23);
            this.txt_Frequency.Text = "50";
            // 
            // btn_Shengyuan
            // 
            this.btn_Shengyuan.Location = new System.Drawing.Point(10, 94);
            this.btn_Shengyuan.Name = "btn_Shengyuan";
            this.btn_Shengyuan.Size = new System.Drawing.Size(90, 25);
            this.btn_Shengyuan.Text = "升源";
            this.btn_Shengyuan.Click += new System.EventHandler(this.btn_Shengyuan_Click);
            // 
            // btn_AmplitudeUpdate
            // 
            this.btn_AmplitudeUpdate.Location = new System.Drawing.Point(110, 94);
            this.btn_AmplitudeUpdate.Name = "btn_AmplitudeUpdate";
            this.btn_AmplitudeUpdate.Size = new System.Drawing.Size(90, 25);
            this.btn_AmplitudeUpdate.Text = "幅值更新";
            this.btn_AmplitudeUpdate.Click += new System.EventHandler(this.btn_AmplitudeUpdate_Click);
            // 
            // btn_RateUpdate
            // 
            this.btn_RateUpdate.Location = new System.Drawing.Point(210, 94);
            this.btn_RateUpdate.Name = "btn_RateUpdate";
            this.btn_RateUpdate.Size = new System.Drawing.Size(90, 25);
            this.btn_RateUpdate.Text = "频率更新";
            this.btn_RateUpdate.Click += new System.EventHandler(this.btn_RateUpdate_Click);
            // 
            // com_WiringType
            // 
            this.com_WiringType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.com_WiringType.Items.AddRange(new object[] {
            "三相四线(OPT100)",
            "三相四线(OPT401)",
            "三相三线",
            "单相二线",
            "单相三线"});
            this.com_WiringType.Location = new System.Drawing.Point(10, 130);
            this.com_WiringType.Name = "com_WiringType";
            this.com_WiringType.Size = new System.Drawing.Size(190, 23);
            // 
            // btn_SetWiring
            // 
            this.btn_SetWiring.Location = new System.Drawing.Point(210, 129);
            this.btn_SetWiring.Name = "btn_SetWiring";
            this.btn_SetWiring.Size = new System.Drawing.Size(110, 25);
            this.btn_SetWiring.Text = "设置接线方式";
            this.btn_SetWiring.Click += new System.EventHandler(this.btn_SetWiring_Click);
            // 
            // txt_VoltageLevel
            // 
            this.txt_VoltageLevel.Location = new System.Drawing.Point(10, 165);
            this.txt_VoltageLevel.Name = "txt_VoltageLevel";
            this.txt_VoltageLevel.Size = new System.Drawing.Size(60, 23);
            this.txt_VoltageLevel.Text = "0";
            // 
            // btn_VoltageLevel
            // 
            this.btn_VoltageLevel.Location = new System.Drawing.Point(80, 164);
            this.btn_VoltageLevel.Name = "btn_VoltageLevel";
            this.btn_VoltageLevel.Size = new System.Drawing.Size(90, 25);
            this.btn_VoltageLevel.Text = "电压档位";
            this.btn_VoltageLevel.Click += new System.EventHandler(this.btn_VoltageLevel_Click);
            // 
            // txt_CurrentLevel
            // 
            this.txt_CurrentLevel.Location = new System.Drawing.Point(180, 165);
            this.txt_CurrentLevel.Name = "txt_CurrentLevel";
            this.txt_CurrentLevel.Size = new System.Drawing.Size(60, 23);
            this.txt_CurrentLevel.Text = "0";
            // 
            // btn_CurrentLevel
            // 
            this.btn_CurrentLevel.Location = new System.Drawing.Point(250, 164);
            this.btn_CurrentLevel.Name = "btn_CurrentLevel";
            this.btn_CurrentLevel.Size = new System.Drawing.Size(90, 25);
            this.btn_CurrentLevel.Text = "电流档位";
            this.btn_CurrentLevel.Click += new System.EventHandler(this.btn_CurrentLevel_Click);
            // 
            // chk_Frequency
            // 
            this.chk_Frequency.Checked = true;
            this.chk_Frequency.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Frequency.Location = new System.Drawing.Point(10, 200);
            this.chk_Frequency.Name = "chk_Frequency";
            this.chk_Frequency.Size = new System.Drawing.Size(110, 24);
            this.chk_Frequency.Text = "频率立即发生";
            // 
            // chk_Range
            // 
            this.chk_Range.Checked = true;
            this.chk_Range.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Range.Location = new System.Drawing.Point(125, 200);
            this.chk_Range.Name = "chk_Range";
            this.chk_Range.Size = new System.Drawing.Size(110, 24);
            this.chk_Range.Text = "幅值立即发生";
            // 
            // chk_Phase
            // 
            this.chk_Phase.Checked = true;
            this.chk_Phase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Phase.Location = new System.Drawing.Point(240, 200);
            this.chk_Phase.Name = "chk_Phase";
            this.chk_Phase.Size = new System.Drawing.Size(110, 24);
            this.chk_Phase.Text = "相位立即发生";
            // 
            // btn_StartPower
            // 
            this.btn_StartPower.Location = new System.Drawing.Point(360, 199);
            this.btn_StartPower.Name = "btn_StartPower";
            this.btn_StartPower.Size = new System.Drawing.Size(100, 25);
            this.btn_StartPower.Text = "启动功率源";
            this.btn_StartPower.Click += new System.EventHandler(this.btn_StartPower_Click);
            // 
            // com_PhaseType
            // 
            this.com_PhaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.com_PhaseType.Items.AddRange(new object[] {
            "无",
            "A相",
            "B相",
            "C相"});
            this.com_PhaseType.Location = new System.Drawing.Point(10, 25);
            this.com_PhaseType.Name = "com_PhaseType";
            this.com_PhaseType.Size = new System.Drawing.Size(60, 23);
            // 
            // lbl_DeviceVoltage
            // 
            this.lbl_DeviceVoltage.Location = new System.Drawing.Point(80, 28);
            this.lbl_DeviceVoltage.Name = "lbl_DeviceVoltage";
            this.lbl_DeviceVoltage.Size = new System.Drawing.Size(60, 20);
            this.lbl_DeviceVoltage.Text = "设备电压";
            // 
            // txt_DeviceVoltage
            // 
            this.txt_DeviceVoltage.Location = new System.Drawing.Point(140, 25);
            this.txt_DeviceVoltage.Name = "txt_DeviceVoltage";
            this.txt_DeviceVoltage.Size = new System.Drawing.Size(80, 23);
            // 
            // lbl_DeviceCurrent
            // 
            this.lbl_DeviceCurrent.Location = new System.Drawing.Point(230, 28);
            this.lbl_DeviceCurrent.Name = "lbl_DeviceCurrent";
            this.lbl_DeviceCurrent.Size = new System.Drawing.Size(60, 20);
            this.lbl_DeviceCurrent.Text = "设备电流";
            // 
            // txt_DeviceCurrent
            // 
            this.txt_DeviceCurrent.Location = new System.Drawing.Point(290, 25);
            this.txt_DeviceCurrent.Name = "txt_DeviceCurrent";
            this.txt_DeviceCurrent.Size = new System.Drawing.Size(80, 23);
            // 
            // lbl_DevicePower
            // 
            this.lbl_DevicePower.Location = new System.Drawing.Point(380, 28);
            this.lbl_DevicePower.Name = "lbl_DevicePower";
            this.lbl_DevicePower.Size = new System.Drawing.Size(60, 20);
            this.lbl_DevicePower.Text = "设备功率";
            // 
            // txt_DevicePower
            // 
            this.txt_DevicePower.Location = new System.Drawing.Point(440, 25);
            this.txt_DevicePower.Name = "txt_DevicePower";
            this.txt_DevicePower.Size = new System.Drawing.Size(80, 23);
            // 
            // lbl_Ua
            // 
            this.lbl_Ua.Location = new System.Drawing.Point(10, 63);
            this.lbl_Ua.Name = "lbl_Ua";
            this.lbl_Ua.Size = new System.Drawing.Size(30, 20);
            this.lbl_Ua.Text = "Ua";
            // 
            // txtUa
            // 
            this.txtUa.Location = new System.Drawing.Point(45, 60);
            this.txtUa.Name = "txtUa";
            this.txtUa.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Ub
            // 
            this.lbl_Ub.Location = new System.Drawing.Point(190, 63);
            this.lbl_Ub.Name = "lbl_Ub";
            this.lbl_Ub.Size = new System.Drawing.Size(30, 20);
            this.lbl_Ub.Text = "Ub";
            // 
            // txtUb
            // 
            this.txtUb.Location = new System.Drawing.Point(225, 60);
            this.txtUb.Name = "txtUb";
            this.txtUb.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Uc
            // 
            this.lbl_Uc.Location = new System.Drawing.Point(370, 63);
            this.lbl_Uc.Name = "lbl_Uc";
            this.lbl_Uc.Size = new System.Drawing.Size(30, 20);
            this.lbl_Uc.Text = "Uc";
            // 
            // txtUc
            // 
            this.txtUc.Location = new System.Drawing.Point(405, 60);
            this.txtUc.Name = "txtUc";
            this.txtUc.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Ia
            // 
            this.lbl_Ia.Location = new System.Drawing.Point(10, 93);
            this.lbl_Ia.Name = "lbl_Ia";
            this.lbl_Ia.Size = new System.Drawing.Size(30, 20);
            this.lbl_Ia.Text = "Ia";
            // 
            // txtIa
            // 
            this.txtIa.Location = new System.Drawing.Point(45, 90);
            this.txtIa.Name = "txtIa";
            this.txtIa.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Ib
            // 
            this.lbl_Ib.Location = new System.Drawing.Point(190, 93);
            this.lbl_Ib.Name = "lbl_Ib";
            this.lbl_Ib.Size = new System.Drawing.Size(30, 20);
            this.lbl_Ib.Text = "Ib";
            // 
            // txtIb
            // 
            this.txtIb.Location = new System.Drawing.Point(225, 90);
            this.txtIb.Name = "txtIb";
            this.txtIb.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Ic
            // 
            this.lbl_Ic.Location = new System.Drawing.Point(370, 93);
            this.lbl_Ic.Name = "lbl_Ic";
            this.lbl_Ic.Size = new System.Drawing.Size(30, 20);
            this.lbl_Ic.Text = "Ic";
            // 
            // txtIc
            // 
            this.txtIc.Location = new System.Drawing.Point(405, 90);
            this.txtIc.Name = "txtIc";
            this.txtIc.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Pa
            // 
            this.lbl_Pa.Location = new System.Drawing.Point(10, 123);
            this.lbl_Pa.Name = "lbl_Pa";
            this.lbl_Pa.Size = new System.Drawing.Size(30, 20);
            this.lbl_Pa.Text = "Pa";
            // 
            // txtPaPower
            // 
            this.txtPaPower.Location = new System.Drawing.Point(45, 120);
            this.txtPaPower.Name = "txtPaPower";
            this.txtPaPower.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Pb
            // 
            this.lbl_Pb.Location = new System.Drawing.Point(190, 123);
            this.lbl_Pb.Name = "lbl_Pb";
            this.lbl_Pb.Size = new System.Drawing.Size(30, 20);
            this.lbl_Pb.Text = "Pb";
            // 
            // txtPbPower
            // 
            this.txtPbPower.Location = new System.Drawing.Point(225, 120);
            this.txtPbPower.Name = "txtPbPower";
            this.txtPbPower.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Pc
            // 
            this.lbl_Pc.Location = new System.Drawing.Point(370, 123);
            this.lbl_Pc.Name = "lbl_Pc";
            this.lbl_Pc.Size = new System.Drawing.Size(30, 20);
            this.lbl_Pc.Text = "Pc";
            // 
            // txtPcPower
            // 
            this.txtPcPower.Location = new System.Drawing.Point(405, 120);
            this.txtPcPower.Name = "txtPcPower";
            this.txtPcPower.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Qa
            // 
            this.lbl_Qa.Location = new System.Drawing.Point(10, 153);
            this.lbl_Qa.Name = "lbl_Qa";
            this.lbl_Qa.Size = new System.Drawing.Size(30, 20);
            this.lbl_Qa.Text = "Qa";
            // 
            // txtQaPower
            // 
            this.txtQaPower.Location = new System.Drawing.Point(45, 150);
            this.txtQaPower.Name = "txtQaPower";
            this.txtQaPower.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Qb
            // 
            this.lbl_Qb.Location = new System.Drawing.Point(190, 153);
            this.lbl_Qb.Name = "lbl_Qb";
            this.lbl_Qb.Size = new System.Drawing.Size(30, 20);
            this.lbl_Qb.Text = "Qb";
            // 
            // txtQbPower
            // 
            this.txtQbPower.Location = new System.Drawing.Point(225, 150);
            this.txtQbPower.Name = "txtQbPower";
            this.txtQbPower.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_Qc
            // 
            this.lbl_Qc.Location = new System.Drawing.Point(370, 153);
            this.lbl_Qc.Name = "lbl_Qc";
            this.lbl_Qc.Size = new System.Drawing.Size(30, 20);
            this.lbl_Qc.Text = "Qc";
            // 
            // txtQcPower
            // 
            this.txtQcPower.Location = new System.Drawing.Point(405, 150);
            this.txtQcPower.Name = "txtQcPower";
            this.txtQcPower.Size = new System.Drawing.Size(120, 23);
            // 
            // lbl_PortName
            // 
            this.lbl_PortName.Location = new System.Drawing.Point(10, 28);
            this.lbl_PortName.Name = "lbl_PortName";
            this.lbl_PortName.Size = new System.Drawing.Size(40, 20);
            this.lbl_PortName.Text = "串口";
            // 
            // txt_PortName
            // 
            this.txt_PortName.Location = new System.Drawing.Point(50, 25);
            this.txt_PortName.Name = "txt_PortName";
            this.txt_PortName.Size = new System.Drawing.Size(150, 23);
            this.txt_PortName.Text = "COM1";
            // 
            // lbl_BaudRate
            // 
            this.lbl_BaudRate.Location = new System.Drawing.Point(210, 28);
            this.lbl_BaudRate.Name = "lbl_BaudRate";
            this.lbl_BaudRate.Size = new System.Drawing.Size(50, 20);
            this.lbl_BaudRate.Text = "波特率";
            // 
            // txt_BaudRate
            // 
            this.txt_BaudRate.Location = new System.Drawing.Point(260, 25);
            this.txt_BaudRate.Name = "txt_BaudRate";
            this.txt_BaudRate.Size = new System.Drawing.Size(60, 23);
            this.txt_BaudRate.Text = "2400";
            // 
            // btn_OpenPort
            // 
            this.btn_OpenPort.Location = new System.Drawing.Point(330, 24);
            this.btn_OpenPort.Name = "btn_OpenPort";
            this.btn_OpenPort.Size = new System.Drawing.Size(90, 25);
            this.btn_OpenPort.Text = "打开串口";
            this.btn_OpenPort.Click += new System.EventHandler(this.btn_OpenPort_Click);
            // 
            // lbl_NodeAddress
            // 
            this.lbl_NodeAddress.Location = new System.Drawing.Point(10, 63);
            this.lbl_NodeAddress.Name = "lbl_NodeAddress";
            this.lbl_NodeAddress.Size = new System.Drawing.Size(60, 20);
            this.lbl_NodeAddress.Text = "节点地址";
            // 
            // txt_NodeAddress
            // 
            this.txt_NodeAddress.Location = new System.Drawing.Point(70, 60);
            this.txt_NodeAddress.Name = "txt_NodeAddress";
            this.txt_NodeAddress.Size = new System.Drawing.Size(130, 23);
            this.txt_NodeAddress.Text = "000000000001";
            // 
            // btn_SetNodeAddress
            // 
            this.btn_SetNodeAddress.Location = new System.Drawing.Point(210, 59);
            this.btn_SetNodeAddress.Name = "btn_SetNodeAddress";
            this.btn_SetNodeAddress.Size = new System.Drawing.Size(110, 25);
            this.btn_SetNodeAddress.Text = "设置节点地址";
            this.btn_SetNodeAddress.Click += new System.EventHandler(this.btn_SetNodeAddress_Click);
            // 
            // btn_Clear
            // 
            this.btn_Clear.Location = new System.Drawing.Point(330, 59);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(90, 25);
            this.btn_Clear.Text = "清零";
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // btn_OpenCalibrated
            // 
            this.btn_OpenCalibrated.Location = new System.Drawing.Point(10, 94);
            this.btn_OpenCalibrated.Name = "btn_OpenCalibrated";
            this.btn_OpenCalibrated.Size = new System.Drawing.Size(90, 25);
            this.btn_OpenCalibrated.Text = "开启校准";
            this.btn_OpenCalibrated.Click += new System.EventHandler(this.btn_OpenCalibrated_Click);
            // 
            // btn_CloseCalibrated
            // 
            this.btn_CloseCalibrated.Location = new System.Drawing.Point(110, 94);
            this.btn_CloseCalibrated.Name = "btn_CloseCalibrated";
            this.btn_CloseCalibrated.Size = new System.Drawing.Size(90, 25);
            this.btn_CloseCalibrated.Text = "关闭校准";
            this.btn_CloseCalibrated.Click += new System.EventHandler(this.btn_CloseCalibrated_Click);
            // 
            // lbl_MeterConst
            // 
            this.lbl_MeterConst.Location = new System.Drawing.Point(10, 133);
            this.lbl_MeterConst.Name = "lbl_MeterConst";
            this.lbl_MeterConst.Size = new System.Drawing.Size(60, 20);
            this.lbl_MeterConst.Text = "脉冲常数";
            // 
            // txt_MeterConst
            // 
            this.txt_MeterConst.Location = new System.Drawing.Point(70, 130);
            this.txt_MeterConst.Name = "txt_MeterConst";
            this.txt_MeterConst.Size = new System.Drawing.Size(70, 23);
            this.txt_MeterConst.Text = "1200";
            // 
            // lbl_BasicCurrent
            // 
            this.lbl_BasicCurrent.Location = new System.Drawing.Point(150, 133);
            this.lbl_BasicCurrent.Name = "lbl_BasicCurrent";
            this.lbl_BasicCurrent.Size = new System.Drawing.Size(60, 20);
            this.lbl_BasicCurrent.Text = "基本电流";
            // 
            // txt_BasicCurrent
            // 
            this.txt_BasicCurrent.Location = new System.Drawing.Point(210, 130);
            this.txt_BasicCurrent.Name = "txt_BasicCurrent";
            this.txt_BasicCurrent.Size = new System.Drawing.Size(60, 23);
            this.txt_BasicCurrent.Text = "5";
            // 
            // btn_ParaSet
            // 
            this.btn_ParaSet.Location = new System.Drawing.Point(280, 129);
            this.btn_ParaSet.Name = "btn_ParaSet";
            this.btn_ParaSet.Size = new System.Drawing.Size(90, 25);
            this.btn_ParaSet.Text = "参数设置";
            this.btn_ParaSet.Click += new System.EventHandler(this.btn_ParaSet_Click);
            // 
            // btn_ReadVoltage
            // 
            this.btn_ReadVoltage.Location = new System.Drawing.Point(10, 164);
            this.btn_ReadVoltage.Name = "btn_ReadVoltage";
            this.btn_ReadVoltage.Size = new System.Drawing.Size(90, 25);
            this.btn_ReadVoltage.Text = "读电压";
            this.btn_ReadVoltage.Click += new System.EventHandler(this.btn_ReadVoltage_Click);
            // 
            // btn_ReadCurrent
            // 
            this.btn_ReadCurrent.Location = new System.Drawing.Point(110, 164);
            this.btn_ReadCurrent.Name = "btn_ReadCurrent";
            this.btn_ReadCurrent.Size = new System.Drawing.Size(90, 25);
            this.btn_ReadCurrent.Text = "读电流";
            this.btn_ReadCurrent.Click += new System.EventHandler(this.btn_ReadCurrent_Click);
            // 
            // btn_ReadActivePower
            // 
            this.btn_ReadActivePower.Location = new System.Drawing.Point(210, 164);
            this.btn_ReadActivePower.Name = "btn_ReadActivePower";
            this.btn_ReadActivePower.Size = new System.Drawing.Size(90, 25);
            this.btn_ReadActivePower.Text = "读有功";
            this.btn_ReadActivePower.Click += new System.EventHandler(this.btn_ReadActivePower_Click);
            // 
            // btn_ReactivePower
            // 
            this.btn_ReactivePower.Location = new System.Drawing.Point(310, 164);
            this.btn_ReactivePower.Name = "btn_ReactivePower";
            this.btn_ReactivePower.Size = new System.Drawing.Size(90, 25);
            this.btn_ReactivePower.Text = "读无功";
            this.btn_ReactivePower.Click += new System.EventHandler(this.btn_ReactivePower_Click);
            // 
            // lbl_HexData
            // 
            this.lbl_HexData.Location = new System.Drawing.Point(10, 203);
            this.lbl_HexData.Name = "lbl_HexData";
            this.lbl_HexData.Size = new System.Drawing.Size(70, 20);
            this.lbl_HexData.Text = "数据(HEX)";
            // 
            // txt_HexData
            // 
            this.txt_HexData.Location = new System.Drawing.Point(80, 200);
            this.txt_HexData.Name = "txt_HexData";
            this.txt_HexData.Size = new System.Drawing.Size(160, 23);
            // 
            // btn_ReadAVoltage
            // 
            this.btn_ReadAVoltage.Location = new System.Drawing.Point(250, 199);
            this.btn_ReadAVoltage.Name = "btn_ReadAVoltage";
            this.btn_ReadAVoltage.Size = new System.Drawing.Size(70, 25);
            this.btn_ReadAVoltage.Text = "校表";
            this.btn_ReadAVoltage.Click += new System.EventHandler(this.btn_ReadAVoltage_Click);
            // 
            // btn_Test
            // 
            this.btn_Test.Location = new System.Drawing.Point(330, 199);
            this.btn_Test.Name = "btn_Test";
            this.btn_Test.Size = new System.Drawing.Size(70, 25);
            this.btn_Test.Text = "测试";
            this.btn_Test.Click += new System.EventHandler(this.btn_Test_Click);
            // 
            // btn_Test1
            // 
            this.btn_Test1.Location = new System.Drawing.Point(410, 199);
            this.btn_Test1.Name = "btn_Test1";
            this.btn_Test1.Size = new System.Drawing.Size(70, 25);
            this.btn_Test1.Text = "测试1";
            this.btn_Test1.Click += new System.EventHandler(this.btn_Test1_Click);
            // 
            // btn_Calibration1
            // 
            this.btn_Calibration1.Location = new System.Drawing.Point(10, 24);
            this.btn_Calibration1.Name = "btn_Calibration1";
            this.btn_Calibration1.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration1.Text = "增益校正";
            this.btn_Calibration1.Click += new System.EventHandler(this.btn_Calibration1_Click);
            // 
            // btn_Calibration2
            // 
            this.btn_Calibration2.Location = new System.Drawing.Point(195, 24);
            this.btn_Calibration2.Name = "btn_Calibration2";
            this.btn_Calibration2.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration2.Text = "相位校正";
            this.btn_Calibration2.Click += new System.EventHandler(this.btn_Calibration2_Click);
            // 
            // btn_Calibration3
            // 
            this.btn_Calibration3.Location = new System.Drawing.Point(380, 24);
            this.btn_Calibration3.Name = "btn_Calibration3";
            this.btn_Calibration3.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration3.Text = "有功功率OFFSET校正";
            this.btn_Calibration3.Click += new System.EventHandler(this.btn_Calibration3_Click);
            // 
            // btn_Calibration4
            // 
            this.btn_Calibration4.Location = new System.Drawing.Point(10, 64);
            this.btn_Calibration4.Name = "btn_Calibration4";
            this.btn_Calibration4.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration4.Text = "无功功率相位补偿";
            this.btn_Calibration4.Click += new System.EventHandler(this.btn_Calibration4_Click);
            // 
            // btn_Calibration5
            // 
            this.btn_Calibration5.Location = new System.Drawing.Point(195, 64);
            this.btn_Calibration5.Name = "btn_Calibration5";
            this.btn_Calibration5.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration5.Text = "无功功率相位OFFSET校正";
            this.btn_Calibration5.Click += new System.EventHandler(this.btn_Calibration5_Click);
            // 
            // btn_Calibration6
            // 
            this.btn_Calibration6.Location = new System.Drawing.Point(380, 64);
            this.btn_Calibration6.Name = "btn_Calibration6";
            this.btn_Calibration6.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration6.Text = "电流OFFSET矫正";
            this.btn_Calibration6.Click += new System.EventHandler(this.btn_Calibration6_Click);
            // 
            // btn_Calibration7
            // 
            this.btn_Calibration7.Location = new System.Drawing.Point(10, 104);
            this.btn_Calibration7.Name = "btn_Calibration7";
            this.btn_Calibration7.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration7.Text = "计算转换系数";
            this.btn_Calibration7.Click += new System.EventHandler(this.btn_Calibration7_Click);
            // 
            // btn_Calibration9
            // 
            this.btn_Calibration9.Location = new System.Drawing.Point(195, 104);
            this.btn_Calibration9.Name = "btn_Calibration9";
            this.btn_Calibration9.Size = new System.Drawing.Size(175, 25);
            this.btn_Calibration9.Text = "角差";
            this.btn_Calibration9.Click += new System.EventHandler(this.btn_Calibration9_Click);
            // 
            // btn_StandardCalibrated
            // 
            this.btn_StandardCalibrated.Location = new System.Drawing.Point(380, 104);
            this.btn_StandardCalibrated.Name = "btn_StandardCalibrated";
            this.btn_StandardCalibrated.Size = new System.Drawing.Size(175, 25);
            this.btn_StandardCalibrated.Text = "误差校验";
            this.btn_StandardCalibrated.Click += new System.EventHandler(this.btn_StandardCalibrated_Click);
            // 
            // rtb_Output
            // 
            this.rtb_Output.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtb_Output.Location = new System.Drawing.Point(12, 466);
            this.rtb_Output.Name = "rtb_Output";
            this.rtb_Output.ReadOnly = true;
            this.rtb_Output.Size = new System.Drawing.Size(1156, 262);
            this.rtb_Output.Text = "";
            // 
            // timer_Serial
            // 
            this.timer_Serial.Tick += new System.EventHandler(this.timer_Serial_Tick);
            // 
            // serialPort
            // 
            this.serialPort.BaudRate = 2400;
            this.serialPort.Parity = System.IO.Ports.Parity.Even;
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1180, 740);
            this.Controls.Add(this.grp_Source);
            this.Controls.Add(this.grp_Standard);
            this.Controls.Add(this.grp_Meter);
            this.Controls.Add(this.grp_Calibration);
            this.Controls.Add(this.rtb_Output);
            this.Name = "Form1";
            this.Text = "校表工具";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.grp_Source.ResumeLayout(false);
            this.grp_Source.PerformLayout();
            this.grp_Standard.ResumeLayout(false);
            this.grp_Standard.PerformLayout();
            this.grp_Meter.ResumeLayout(false);
            this.grp_Meter.PerformLayout();
            this.grp_Calibration.ResumeLayout(false);
            this.grp_Calibration.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grp_Source;
        private System.Windows.Forms.GroupBox grp_Standard;
        private System.Windows.Forms.GroupBox grp_Meter;
        private System.Windows.Forms.GroupBox grp_Calibration;
        private System.Windows.Forms.Label lbl_IP;
        private System.Windows.Forms.TextBox txt_IP;
        private System.Windows.Forms.Label lbl_Port;
        private System.Windows.Forms.TextBox txt_Port;
        private System.Windows.Forms.Button btn_Connect;
        private System.Windows.Forms.Button btn_Measurement;
        private System.Windows.Forms.Button btn_ReadStandard;
        private System.Windows.Forms.Label lbl_Voltage;
        private System.Windows.Forms.TextBox txt_Voltage;
        private System.Windows.Forms.Label lbl_Current;
        private System.Windows.Forms.TextBox txt_Current;
        private System.Windows.Forms.Label lbl_Angle;
        private System.Windows.Forms.TextBox txt_Angle;
        private System.Windows.Forms.Label lbl_Frequency;
        private System.Windows.Forms.TextBox txt_Frequency;
        private System.Windows.Forms.Button btn_Shengyuan;
        private System.Windows.Forms.Button btn_AmplitudeUpdate;
        private System.Windows.Forms.Button btn_RateUpdate;
        private System.Windows.Forms.ComboBox com_WiringType;
        private System.Windows.Forms.Button btn_SetWiring;
        private System.Windows.Forms.TextBox txt_VoltageLevel;
        private System.Windows.Forms.Button btn_VoltageLevel;
        private System.Windows.Forms.TextBox txt_CurrentLevel;
        private System.Windows.Forms.Button btn_CurrentLevel;
        private System.Windows.Forms.CheckBox chk_Frequency;
        private System.Windows.Forms.CheckBox chk_Range;
        private System.Windows.Forms.CheckBox chk_Phase;
        private System.Windows.Forms.Button btn_StartPower;
        public System.Windows.Forms.ComboBox com_PhaseType;
        private System.Windows.Forms.Label lbl_DeviceVoltage;
        public System.Windows.Forms.TextBox txt_DeviceVoltage;
        private System.Windows.Forms.Label lbl_DeviceCurrent;
        public System.Windows.Forms.TextBox txt_DeviceCurrent;
        private System.Windows.Forms.Label lbl_DevicePower;
        public System.Windows.Forms.TextBox txt_DevicePower;
        private System.Windows.Forms.Label lbl_Ua;
        public System.Windows.Forms.TextBox txtUa;
        private System.Windows.Forms.Label lbl_Ub;
        public System.Windows.Forms.TextBox txtUb;
        private System.Windows.Forms.Label lbl_Uc;
        public System.Windows.Forms.TextBox txtUc;
        private System.Windows.Forms.Label lbl_Ia;
        public System.Windows.Forms.TextBox txtIa;
        private System.Windows.Forms.Label lbl_Ib;
        public System.Windows.Forms.TextBox txtIb;
        private System.Windows.Forms.Label lbl_Ic;
        public System.Windows.Forms.TextBox txtIc;
        private System.Windows.Forms.Label lbl_Pa;
        public System.Windows.Forms.TextBox txtPaPower;
        private System.Windows.Forms.Label lbl_Pb;
        public System.Windows.Forms.TextBox txtPbPower;
        private System.Windows.Forms.Label lbl_Pc;
        public System.Windows.Forms.TextBox txtPcPower;
        private System.Windows.Forms.Label lbl_Qa;
        public System.Windows.Forms.TextBox txtQaPower;
        private System.Windows.Forms.Label lbl_Qb;
        public System.Windows.Forms.TextBox txtQbPower;
        private System.Windows.Forms.Label lbl_Qc;
        public System.Windows.Forms.TextBox txtQcPower;
        private System.Windows.Forms.Label lbl_PortName;
        private System.Windows.Forms.TextBox txt_PortName;
        private System.Windows.Forms.Label lbl_BaudRate;
        private System.Windows.Forms.TextBox txt_BaudRate;
        private System.Windows.Forms.Button btn_OpenPort;
        private System.Windows.Forms.Label lbl_NodeAddress;
        private System.Windows.Forms.TextBox txt_NodeAddress;
        private System.Windows.Forms.Button btn_SetNodeAddress;
        private System.Windows.Forms.Button btn_Clear;
        private System.Windows.Forms.Button btn_OpenCalibrated;
        private System.Windows.Forms.Button btn_CloseCalibrated;
        private System.Windows.Forms.Label lbl_MeterConst;
        private System.Windows.Forms.TextBox txt_MeterConst;
        private System.Windows.Forms.Label lbl_BasicCurrent;
        private System.Windows.Forms.TextBox txt_BasicCurrent;
        private System.Windows.Forms.Button btn_ParaSet;
        private System.Windows.Forms.Button btn_ReadVoltage;
        private System.Windows.Forms.Button btn_ReadCurrent;
        private System.Windows.Forms.Button btn_ReadActivePower;
        private System.Windows.Forms.Button btn_ReactivePower;
        private System.Windows.Forms.Label lbl_HexData;
        private System.Windows.Forms.TextBox txt_HexData;
        private System.Windows.Forms.Button btn_ReadAVoltage;
        private System.Windows.Forms.Button btn_Test;
        private System.Windows.Forms.Button btn_Test1;
        private System.Windows.Forms.Button btn_Calibration1;
        private System.Windows.Forms.Button btn_Calibration2;
        private System.Windows.Forms.Button btn_Calibration3;
        private System.Windows.Forms.Button btn_Calibration4;
        private System.Windows.Forms.Button btn_Calibration5;
        private System.Windows.Forms.Button btn_Calibration6;
        private System.Windows.Forms.Button btn_Calibration7;
        private System.Windows.Forms.Button btn_Calibration9;
        private System.Windows.Forms.Button btn_StandardCalibrated;
        private System.Windows.Forms.RichTextBox rtb_Output;
        private System.Windows.Forms.Timer timer_Serial;
        private System.IO.Ports.SerialPort serialPort;
    }
}
