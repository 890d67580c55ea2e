/*
 * Handles the window's events for a serial Modbus link to one device. The port, speed, stop-bit
 * and parity lists fill serialPort1. The connect and set-address-100 buttons copy those settings,
 * plus the unit address from numericUpDownMbAdr, into EpraModbus and open it. ModbusDataExchange
 * loops, reading device data while the link is open, and timerForDisplay_Tick hands screen refresh
 * to DisplayMainScreen on the form's thread. The polling loop and both buttons share the
 * EpraModbus.bLockModbus flag: each checks or waits for it to be clear, sets it around its own use
 * of the link, then clears it. Most other handlers pair a MouseHover that passes Module1 values to
 * EpraModbus.Highlight with a MouseLeave that calls UnHighlight.
 */
namespace Project2 {
    using System;
    using System.IO.Ports;
    using System.Windows.Forms;

    public partial class MyForm : Form {

        /// <summary>
        /// Ports are rescanned through ScanCOMPorts each time the list is about to open, before the
        /// user can pick an entry from it.
        /// </summary>
        private void cmbCommPort_DropDown(object sender, EventArgs e) {
            ScanCOMPorts();
        }
        
        private void MyForm_FormClosing(object sender, FormClosingEventArgs e) {
            // The polling thread is aborted and waited for before the link is closed, so no
            // request is running on a connection that is being torn down.
            ModbusThread.Abort();
            // Join blocks the UI thread until the polling loop has really ended, so the Disconnect
            // below is the last use of the link and no read can overlap it.
            ModbusThread.Join();
            // Disconnect runs only for an open link, so closing the window without ever connecting
            // does no link teardown at all.
            if (EpraModbus.Connected) {
                EpraModbus.Disconnect();
            }
            // GC.KeepAlive(this) keeps the form reachable up to this call and changes no state;
            // the same call ends most handlers below.
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// The list's SelectedIndex is used directly as the index into AvailableSerialPorts, so
        /// entry n of the list must name AvailableSerialPorts[n]. With an empty array or no
        /// selection (SelectedIndex -1), the port name becomes the marker string "NULL", which the
        /// speed, stop-bit and parity handlers test before changing anything.
        /// </summary>
        private void cmbCommPort_DropDownClosed(object sender, EventArgs e) {
            if ((AvailableSerialPorts.Length > 0) && (cmbCommPort.SelectedIndex >= 0))
            {
                serialPort1.PortName = AvailableSerialPorts[cmbCommPort.SelectedIndex];
            }
            else
            {
                serialPort1.PortName = "NULL";
            }
            // DisplayCOMPortSetting is called after either branch, so it always sees the port name
            // just stored, including the "NULL" marker.
            DisplayCOMPortSetting();
        }

        /// <summary>
        /// Applies the chosen speed only when a port and a speed are chosen. Otherwise it clears
        /// the speed selection so no speed is shown without a port.
        /// </summary>
        private void cmbCommSpeed_DropDownClosed(object sender, EventArgs e)
        {
            if (serialPort1.PortName != "NULL" && cmbCommSpeed.SelectedItem != null)
            {
                // The item's displayed text is parsed as a decimal number, so an item shown as
                // 19200 sets BaudRate to 19200; the text must hold only an integer for
                // Convert.ToInt32 to succeed.
                serialPort1.BaudRate = Convert.ToInt32(cmbCommSpeed.GetItemText(cmbCommSpeed.SelectedItem));
            }
            else
            {
                // Index -1 leaves the list with nothing selected; serialPort1.BaudRate is not
                // touched on this path and keeps its previous value.
                cmbCommSpeed.SelectedIndex = -1;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Empty; the speed is applied only in cmbCommSpeed_DropDownClosed and in
        /// buttonSetMBAdr100_Click.
        /// </summary>
        private void cmbCommSpeed_SelectedIndexChanged(object sender, EventArgs e) {
        }
        
        private void textBox2_TextChanged(object sender, EventArgs e) {
        }
        
        private void label3_Click(object sender, EventArgs e) {
        }
        
        private void groupBoxTypeAndSoftVer_Enter(object sender, EventArgs e) {
        }
        /// <summary>
        /// Empty; the port name is taken from the list in cmbCommPort_DropDownClosed instead.
        /// </summary>
        private void cmbCommPort_SelectedIndexChanged(object sender, EventArgs e) {

        }
        
        /// <summary>
        /// The decimal-to-byte cast throws OverflowException for values outside 0 to 255, so the
        /// control's Minimum and Maximum must stay in that range. A value of 247 becomes unit 247,
        /// and a fractional value is truncated toward zero.
        /// </summary>
        private void numericUpDownMbAdr_ValueChanged(object sender, EventArgs e) {
            EpraModbus.UnitIdentifier = (byte)numericUpDownMbAdr.Value;
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Empty; the voltage box's highlight comes from its MouseHover and MouseLeave handlers
        /// further down, not from pointer movement.
        /// </summary>
        private void textBoxVoltage_MouseMove(object sender, MouseEventArgs e) {
        }
        
        private void toolTip1_Popup(object sender, PopupEventArgs e) {
        }
        
        private void label5_Click(object sender, EventArgs e) {
        }
        
        private void button2_Click(object sender, EventArgs e) {
        }
        
        private void labelTemperature_Click(object sender, EventArgs e) {
        }
        
        private void label9_Click(object sender, EventArgs e) {
        }
        
        private void label13_Click(object sender, EventArgs e) {
        }
        
        private void label16_Click(object sender, EventArgs e) {
        }
        
        private void labelSoftVer_Click(object sender, EventArgs e) {
        }
        
        private void label15_Click(object sender, EventArgs e) {
        }
        
        private void label11_Click(object sender, EventArgs e) {
        }
        
        private void textBoxMBHoldRegData_TextChanged(object sender, EventArgs e) {
        }
        
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
        }
        
        private void label20_Click(object sender, EventArgs e) {
        }
        
        /// <summary>
        /// Puts the form into a fixed setup: address 100, the fourth speed entry (index 3), one
        /// stop bit and no parity. It then pushes that setup into serialPort1 and EpraModbus, and
        /// reopens the link if it was open.
        /// </summary>
        private void buttonSetMBAdr100_Click(object sender, EventArgs e) {

          const int NewMBAdress = 100;

           // Setting Value raises ValueChanged only when the number actually changes; the unit
           // address is assigned again explicitly below, so the result does not depend on that
           // event.
           numericUpDownMbAdr.Value = NewMBAdress;

            // The list must have at least four entries, since setting SelectedIndex to 3 throws
            // otherwise, before the flag is taken. Setting SelectedIndex from code does not raise
            // DropDownClosed, so the matching serialPort1 fields are set by hand below.
            cmbCommSpeed.SelectedIndex = 3;
            cmbCommStopBits.SelectedIndex = 0;  /*One*/
            cmbCommParity.SelectedIndex = 0;    /*None*/

              // Spins on the UI thread until bLockModbus is clear, then sets it. The flag is
              // cleared after the try/catch, so it is released on both the success and the failure
              // path.
              while (EpraModbus.bLockModbus) { }
                EpraModbus.bLockModbus = true;
            
              // ConnectedState records whether the link was open on entry, and that decides at the
              // end whether it is reopened; a closed link stays closed and only its stored
              // settings change.
              bool ConnectedState = false;
              try
              {
              if (EpraModbus.Connected)
              {
                ConnectedState = true;
                EpraModbus.Disconnect();
                // The Module1.Sleep(1000) pause runs with bLockModbus still held, so the polling
                // loop skips reads for that whole time.
                Module1.Sleep(1000);
              }

              serialPort1.BaudRate = Convert.ToInt32(cmbCommSpeed.GetItemText(cmbCommSpeed.SelectedItem));

              // Only indexes 0 and 1 are mapped; any other index leaves serialPort1.StopBits as it
              // was. This is the same mapping used in cmbCommStopBits_DropDownClosed.
              switch (cmbCommStopBits.SelectedIndex)
              {
                case 0: serialPort1.StopBits = StopBits.One; break;
                case 1: serialPort1.StopBits = StopBits.Two; break;
              }

              // Indexes 0, 1 and 2 give None, Even and Odd, so index 2 yields Parity.Odd; other
              // indexes keep the current parity, as in cmbCommParity_DropDownClosed.
              switch (cmbCommParity.SelectedIndex)
              {
                case 0: serialPort1.Parity = Parity.None; break;
                case 1: serialPort1.Parity = Parity.Even; break;
                case 2: serialPort1.Parity = Parity.Odd; break;
              }
            

                                    // EpraModbus receives address, speed, parity and stop bits
                                    // here but no port name; EpraModbus.SerialPort keeps whatever
                                    // it held before.
                                    EpraModbus.UnitIdentifier = (byte)numericUpDownMbAdr.Value;
                                    
                                    EpraModbus.Baudrate = serialPort1.BaudRate;
                                    EpraModbus.Parity = serialPort1.Parity;
                                    EpraModbus.StopBits = serialPort1.StopBits;
                                    
                                    // When the link was open on entry, it is opened again with the
                                    // new settings and the method ends with it connected; the
                                    // whole sequence runs while the flag is held.
                                    if (ConnectedState)
                                    {
                                        EpraModbus.Connect();
                                        EpraModbus.Disconnect();
                                        EpraModbus.Connect();
                                    }
              }
              catch (Exception ex)
              {
                  // A port that cannot be reopened leaves the link closed and the reason in the
                  // status line.
                  EpraModbus.StatusString = "Порт " + EpraModbus.SerialPort + " не открыт: " + ex.Message;
                  EpraModbus.StatusColor = System.Drawing.Color.Red;
              }
                                    // Clearing the flag here, after the catch, lets
                                    // ModbusDataExchange resume reads on its next pass.
                                    EpraModbus.bLockModbus = false;
            

           
          }

        /// <summary>
        /// Opens the link with the chosen port, framing and address, or closes an open link.
        /// A port that cannot be opened leaves the link closed and the reason in the status line.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // Same wait-then-set on bLockModbus as buttonSetMBAdr100_Click: the handler spins
            // until the polling loop or another handler clears the flag, then sets it itself.
            while (EpraModbus.bLockModbus) { }
            EpraModbus.bLockModbus = true;

            // Acts as a toggle. An open link is closed and the status is shown in black; otherwise
            // the settings are copied and a connection is attempted.
            if (EpraModbus.Connected)
            {
                EpraModbus.Disconnect();
                EpraModbus.StatusString = "Отключено";
                EpraModbus.StatusColor = System.Drawing.Color.Black;
            }
            else
            {
                // Port, speed, parity and stop bits are copied from serialPort1 only at this
                // moment. Later changes in those lists reach EpraModbus only on the next connect
                // or through buttonSetMBAdr100_Click.
                EpraModbus.SerialPort = serialPort1.PortName;
                EpraModbus.Baudrate = serialPort1.BaudRate;
                EpraModbus.Parity = serialPort1.Parity;
                EpraModbus.StopBits = serialPort1.StopBits;
                EpraModbus.UnitIdentifier = (byte)numericUpDownMbAdr.Value;
                // The same baud rate is passed as an unsigned value, so 9600 becomes 9600u. This
                // call comes before Connect, so it takes effect even when opening the port then
                // fails.
                SetTimerSettingsBySpeedConnection((uint)serialPort1.BaudRate);
                try
                {
                    EpraModbus.Connect();
                }
                catch (Exception ex)
                {
                    // The message names serialPort1.PortName, the value just copied into
                    // EpraModbus.SerialPort, and appends the exception text; red marks a failure,
                    // while the deliberate disconnect above uses black.
                    EpraModbus.StatusString = "Порт " + serialPort1.PortName + " не открыт: " + ex.Message;
                    EpraModbus.StatusColor = System.Drawing.Color.Red;
                }
            }

            // The flag is cleared after either branch and after a caught failure, so a failed
            // connect does not keep the polling loop or later clicks waiting.
            EpraModbus.bLockModbus = false;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Polling thread: while the link is open and nobody holds the lock, reads the device's
        /// registers once, then pauses. A closed link has no device status.
        /// </summary>
        private void ModbusDataExchange()
        {
            // Each pass checks IsDisposed, so the loop stops by itself once the form has been
            // disposed; MyForm_FormClosing also aborts and joins it.
            while (!IsDisposed)
            {
                // A read happens only when the link is open and the flag is clear. If a button
                // handler holds the flag, this pass does nothing and the next try comes after the
                // pause.
                if (EpraModbus.Connected && !EpraModbus.bLockModbus)
                {
                    EpraModbus.bLockModbus = true;
                    // The flag is set before and cleared after the read, so the button handlers
                    // that spin on it wait for this read to return.
                    EpraModbus.ReadDeviceData();
                    EpraModbus.bLockModbus = false;
                }
                else if (!EpraModbus.Connected)
                {
                    // While the link is closed, bConnectStatus is reset on every pass, so it goes
                    // false soon after any handler disconnects.
                    EpraModbus.bConnectStatus = false;
                }
                // Module1.Sleep(100) spaces the passes out whether or not a read happened, so an
                // idle or closed link does not make the loop spin without pause.
                Module1.Sleep(100);
            }
        }

        private void button1_Click_2(object sender, EventArgs e)
        {

        }

        private void pictureBox2_MouseClick(object sender, MouseEventArgs e)
        {

        }


        private void MyForm_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void label23_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stop bits are applied to serialPort1 only while a real port is chosen. With "NULL", the
        /// selection changes nothing there, yet DisplayCOMPortSetting still runs.
        /// </summary>
        private void cmbCommStopBits_DropDownClosed(object sender, EventArgs e)
        {

            if (serialPort1.PortName != "NULL")
            {
                switch (cmbCommStopBits.SelectedIndex)
                {
                    case 0: serialPort1.StopBits = StopBits.One; break;
                    case 1: serialPort1.StopBits = StopBits.Two; break;
                }
            }

            DisplayCOMPortSetting();
        }

        private void cmbCommParity_DropDownClosed(object sender, EventArgs e)
        {
            // Same "NULL" guard as for stop bits; the parity chosen here reaches EpraModbus only
            // at the next connect or set-address-100 click.
            if (serialPort1.PortName != "NULL")
            {
                switch (cmbCommParity.SelectedIndex)
                {
                    case 0: serialPort1.Parity = Parity.None; break;
                    case 1: serialPort1.Parity = Parity.Even; break;
                    case 2: serialPort1.Parity = Parity.Odd; break;
                }
            }
            DisplayCOMPortSetting();
        }
        private void label31_Click(object sender, EventArgs e)
        {

        }

    private void label16_Click_1(object sender, EventArgs e)
        {

        }

        private void groupBoxMonitoring_Enter(object sender, EventArgs e)
        {

        }
        private void label23_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hover and leave handlers come in pairs. The hover side passes the Module1 value or
        /// values linked to its control to EpraModbus.Highlight, and the leave side calls
        /// UnHighlight.
        /// </summary>
        private void numericUpDownHeatingCathodesCurrent_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.uh);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// UnHighlight takes no argument, so every leave handler uses the identical call regardless
        /// of which values its hover partner marked.
        /// </summary>
        private void numericUpDownHeatingCathodesCurrent_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownHeatingCathodesTime_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vk);
            GC.KeepAlive(this);
        }

        private void numericUpDownHeatingCathodesTime_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void label12_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The voltage text box marks Module1.xi, while the heating-current and heating-time
        /// controls above mark Module1.uh and Module1.vk.
        /// </summary>
        private void textBoxVoltage_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xi);
            GC.KeepAlive(this);
        }

        private void textBoxVoltage_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxTimeBeforStart_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xq);
            GC.KeepAlive(this);
        }

        private void textBoxTimeBeforStart_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxPower_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.uj);
            GC.KeepAlive(this);
        }

        private void textBoxPower_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxFreqCathodes_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xu);
            GC.KeepAlive(this);
        }

        private void textBoxFreqCathodes_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxLampCurrent_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wy);
            GC.KeepAlive(this);
        }

        private void textBoxLampCurrent_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxFreqLamp_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.un);
            GC.KeepAlive(this);
        }

        private void textBoxFreqLamp_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxTemperature_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xm);
            GC.KeepAlive(this);
        }

        private void textBoxTemperature_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void textBoxUARTErrors_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ws);
            GC.KeepAlive(this);
        }

        private void textBoxUARTErrors_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The group box and all sixteen checkBoxErrorF0 to checkBoxErrorF15 hover handlers pass
        /// the same pair, Module1.ux and Module1.vg, so hovering the box or any flag in it marks
        /// the same two values.
        /// </summary>
        private void groupBoxErrorFlags_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void groupBoxErrorFlags_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void butOnOffOnline_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ve);
            GC.KeepAlive(this);
        }

        private void butOnOffOnline_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void hScrollBarSetPowerOnLine_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xj);
            GC.KeepAlive(this);
        }

        private void hScrollBarSetPowerOnLine_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void progressBarGetSetupForStabPrc_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.uf);
            GC.KeepAlive(this);
        }

        private void progressBarGetSetupForStabPrc_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// A click gives the same highlight as hovering, so the value can be marked without waiting
        /// for the MouseHover delay.
        /// </summary>
        private void progressBarGetSetupForStabPrc_MouseClick(object sender, MouseEventArgs e)
        {
            EpraModbus.Highlight(Module1.uf);
            GC.KeepAlive(this);
        }

        private void progressBarGetLoadPowerPrc_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wi);
            GC.KeepAlive(this);
        }

        private void progressBarGetLoadPowerPrc_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void progressBarGetLampCurrentPrc_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wu);
            GC.KeepAlive(this);
        }

        private void progressBarGetLampCurrentPrc_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelSystemState_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wq);
            GC.KeepAlive(this);
        }

        private void labelSystemState_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void buttonInputService_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wg);
            GC.KeepAlive(this);
        }

        private void buttonInputService_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void buttonSaveSetting_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xw);
            GC.KeepAlive(this);
        }

        private void buttonSaveSetting_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The tooltip follows the check box: Checked turns it on, while Unchecked and
        /// Indeterminate both turn it off.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.CheckState == CheckState.Checked)
            {
                toolTip1.Active = true;
            }
            else
            {
                toolTip1.Active = false;
            }
            GC.KeepAlive(this);
        }

        private void labelStartModeSelector_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vq);
            GC.KeepAlive(this);
        }

        private void labelStartModeSelector_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void hScrollBarSetPowerAfterStart_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xp);
            GC.KeepAlive(this);
        }

        private void hScrollBarSetPowerAfterStart_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void butOnOffAfterStart_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.up);
            GC.KeepAlive(this);
        }

        private void butOnOffAfterStart_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This leave handler is declared before its hover partner, yet they form the usual pair,
        /// with the hover side passing Module1.xv.
        /// </summary>
        private void numericUpDownTimeBeforStart_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownTimeBeforStart_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xv);
            GC.KeepAlive(this);
        }

        private void numericUpDownNominalLampPower_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xg);
            GC.KeepAlive(this);
        }

        private void numericUpDownNominalLampPower_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownNominalLampCurrent_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xe);
            GC.KeepAlive(this);
        }

        private void numericUpDownNominalLampCurrent_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelStabModeSelector_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vs);
            GC.KeepAlive(this);
        }

        private void labelStabModeSelector_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownHeatingLampPrc_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xf);
            GC.KeepAlive(this);
        }

        private void numericUpDownHeatingLampPrc_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownHeatingLampTime_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xs);
            GC.KeepAlive(this);
        }

        private void numericUpDownHeatingLampTime_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The two cable-leakage switches mark different values: Module1.wa here and Module1.xh for
        /// the in-cable switch below.
        /// </summary>
        private void labelSwitchEnableProtectionLeakageFromLampCable_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wa);
            GC.KeepAlive(this);
        }

        private void labelSwitchEnableProtectionLeakageFromLampCable_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelSwitchEnableProtectionLeakageInLampCable_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xh);
            GC.KeepAlive(this);
        }

        private void labelSwitchEnableProtectionLeakageInLampCable_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Selecting a baud-rate item only highlights the value linked to it.
        /// </summary>
        private void comboBoxDeviceMBBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vb);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Selecting a stop-bits item only highlights the value linked to it.
        /// </summary>
        private void comboBoxDeviceMBStopBits_SelectedIndexChanged(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.uz);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Like the baud-rate and stop-bit lists, picking a parity item only marks Module1.xd; the
        /// choice is not sent anywhere by this handler.
        /// </summary>
        private void comboBoxDeviceMBParity_SelectedIndexChanged(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xd);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Empty; the click changes nothing, and the address used for the link comes from
        /// numericUpDownMbAdr.
        /// </summary>
        private void buttonChangeAddressToConnect_Click(object sender, EventArgs e)
        {
        }


        private void comboBoxDeviceMBBaudRate_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hovering the baud-rate list passes the same Module1.vb as selecting one of its items, so
        /// both actions mark one value.
        /// </summary>
        private void comboBoxDeviceMBBaudRate_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vb);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// BeginInvoke queues DisplayMainScreen on the thread that owns the form's handle and
        /// returns without waiting, so a slow refresh does not hold up this tick. The cast supplies
        /// the delegate type BeginInvoke needs, since a bare method group does not convert to
        /// Delegate.
        /// </summary>
        private void timerForDisplay_Tick(object sender, EventArgs e)
        {

            BeginInvoke((InvokeDelegateDisplayMainScreen)DisplayMainScreen);
        }

        /// <summary>
        /// The sixteen flag check boxes, from F15 down to F0, repeat the group box's hover and
        /// leave pair unchanged.
        /// </summary>
        private void checkBoxErrorF15_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF15_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF14_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF14_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF13_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF13_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF12_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF12_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF11_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF11_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF10_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF10_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF9_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF9_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF8_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF8_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF7_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF7_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF6_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF6_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF5_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF5_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF4_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF4_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF3_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);

        }

        private void checkBoxErrorF3_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF2_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF2_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF1_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF1_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF0_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.ux, Module1.vg);
            GC.KeepAlive(this);
        }

        private void checkBoxErrorF0_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hover on the stop-bit list passes Module1.uz, the same value its SelectedIndexChanged
        /// handler marks.
        /// </summary>
        private void comboBoxDeviceMBStopBits_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.uz);
            GC.KeepAlive(this);
        }

        private void comboBoxDeviceMBStopBits_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hover on the parity list passes Module1.xd, matching its SelectedIndexChanged handler.
        /// </summary>
        private void comboBoxDeviceMBParity_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xd);
            GC.KeepAlive(this);
        }

        private void comboBoxDeviceMBParity_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The auto-off switch label and the auto-off time control further down both pass
        /// Module1.wk, so either one marks the same value.
        /// </summary>
        private void labelSwitchDeviceMBAutoOffEnableIfDisconnected_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wk);
            GC.KeepAlive(this);
        }

        private void labelSwitchDeviceMBAutoOffEnableIfDisconnected_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownDeviceMBAdr_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Module1.we is also the first value passed by buttonDeviceMBSetDefaultAdr_MouseHover
        /// below.
        /// </summary>
        private void numericUpDownDeviceMBAdr_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.we);
            GC.KeepAlive(this);
        }

        private void numericUpDownDeviceMBAdr_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Passes two values in one call, Module1.we and Module1.uz, which the device address
        /// control and the stop-bit list each mark on their own.
        /// </summary>
        private void buttonDeviceMBSetDefaultAdr_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.we, Module1.uz);
            GC.KeepAlive(this);
        }

        private void buttonDeviceMBSetDefaultAdr_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void numericUpDownDeviceMBAutoOffTimeIfDisconnected_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wk);
            GC.KeepAlive(this);
        }

        private void numericUpDownDeviceMBAutoOffTimeIfDisconnected_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each of the following label handlers passes a pair of Module1 values in one Highlight
        /// call, and its leave partner clears them with the same single UnHighlight.
        /// </summary>
        private void labelLampResource_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xk, Module1.vi);
            GC.KeepAlive(this);
        }

        private void labelLampResource_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelMaxVoltagePoint_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vo, Module1.xt);
            GC.KeepAlive(this);
        }

        private void labelMaxVoltagePoint_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelMaxTemperaturePoint_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.vy, Module1.ul);
            GC.KeepAlive(this);
        }

        private void labelMaxTemperaturePoint_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelLeakageFromCablePoint_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wm, Module1.xa);
            GC.KeepAlive(this);
        }

        private void labelLeakageFromCablePoint_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelLeakageInCablePoint_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.wo, Module1.wc);
            GC.KeepAlive(this);
        }

        private void labelLeakageInCablePoint_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void labelEPRAResource_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.uv, Module1.vm);
            GC.KeepAlive(this);
        }

        private void labelEPRAResource_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The two reset buttons mark Module1.xo and Module1.xc. Their leave handlers follow in
        /// swapped order but pair up the same way.
        /// </summary>
        private void buttonResetMaxPoints_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xo);
            GC.KeepAlive(this);
        }

        private void buttonResetLampResource_MouseHover(object sender, EventArgs e)
        {
            EpraModbus.Highlight(Module1.xc);
            GC.KeepAlive(this);
        }

        private void buttonResetLampResource_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        private void buttonResetMaxPoints_MouseLeave(object sender, EventArgs e)
        {
            EpraModbus.UnHighlight();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Empty; the power-after-start scroll bar reacts only through its hover and leave handlers
        /// above.
        /// </summary>
        private void hScrollBarSetPowerAfterStart_MouseCaptureChanged(object sender, EventArgs e)
        {

        }
    }
}
