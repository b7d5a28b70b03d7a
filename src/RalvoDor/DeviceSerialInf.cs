/*
 * A dialog that edits two values in the shared GlobalClass.config XML document: workinfo/workmode,
 * and the ModBusNo child of the InternetPort/IntPort element whose name attribute is "EHT1". Load
 * copies both values into the controls. TextChanged checks each edit of the number against the
 * range 1 to 247 and, in workmode "1", against the slavenum attributes under address/slaves. OK
 * writes the values back. A rejected number is replaced by the stored ModBusNo, and the config
 * only changes when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace RalvoDor
{
    public class DeviceSerialInf : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox combox_Getwaymodel;
        private System.Windows.Forms.TextBox textbox_Getwaynumber;
        private System.Windows.Forms.Button cancel_btn;
        private System.Windows.Forms.Button OK_BTN;

        #region 控件初始化

        public DeviceSerialInf()
        {
            InitializeComponent();
        }
        #endregion

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The mode is written to the config before the number is checked, so it stays changed even
        /// when an empty number makes this handler return with the dialog still open.
        /// </summary>
        private void OK_BTN_Click(object sender, EventArgs e)
        {
            // If the selected text matches neither literal, workmode keeps its old value.
            switch (combox_Getwaymodel.Text)
            {
                case "Transmission transparent(透传模式)":
                    GlobalClass.config.Root.Element("workinfo").Element("workmode").Value = "1";
                    break;
                case "Mapping model(映射模式)":
                     GlobalClass.config.Root.Element("workinfo").Element("workmode").Value = "2";
                    break;
            }
            // First() throws when no IntPort named "EHT1" exists; every method that touches the
            // number repeats this lookup.
            IEnumerable<XElement> intport = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                        where (string)el.Attribute("name") == "EHT1"
                        select el;
            // Only empty text is stopped here. Any other text has already passed TextChanged,
            // which puts the stored number back after every rejection, so a checked value or the
            // old one is what gets saved.
            if(this.textbox_Getwaynumber.Text!="")
            intport.First().Element("ModBusNo").Value =this.textbox_Getwaynumber.Text;
            else 
            {
               if(GlobalClass.Language=="zh")
                MessageBox.Show("请输入整数范围为“1-247”的网关设备站号");
               else
                MessageBox.Show("Please enter the \"gateway number\" with an integer range of \"1 - 247\"");
                textbox_Getwaynumber.Focus();
                return;
            }
            // Setting DialogResult closes the form when it was opened with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on every change of the text, including the reverts this handler makes and the value
        /// Load sets, so each of those is checked again as a new value.
        /// </summary>
        private void textbox_Getwaynumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws on empty text, on non-numeric text and on values outside
                // Int32, and all of these go to the catch block.
                int number = Convert.ToInt32(textbox_Getwaynumber.Text);
                // Example: "300" fails here, shows the range message, and puts the stored ModBusNo
                // back in the box.
                if (number > 247 || number < 1)
                {
                    if (GlobalClass.Language == "zh")
                        MessageBox.Show("输入的整数范围为“1-247”");
                    else
                        MessageBox.Show("Integer range is \"1 - 247\"");
                    IEnumerable<XElement> intport = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                                where (string)el.Attribute("name") == "EHT1"
                                select el;
                    textbox_Getwaynumber.Text =intport.First().Element("ModBusNo").Value;
                    textbox_Getwaynumber.Focus();
                }
                else if (textbox_Getwaynumber.Text != number.ToString())
                {
                    // A leading zero, a sign or spaces are dropped. Setting Text raises TextChanged
                    // again, so the plain number goes through the checks below and is what OK stores.
                    textbox_Getwaynumber.Text = number.ToString();
                }
                else
                {
                    XElement el_root = GlobalClass.config.Root;
                    // The mode is read from the config, not from the combo box, so a mode that is
                    // picked but not yet confirmed with OK does not affect this check.
                    if (GlobalClass.config.Root.Element("workinfo").Element("workmode").Value == "1")
                    {
                        // The text is the plain number here, as slavenum is, so an exact string
                        // match finds a used number.
                        IEnumerable<XElement> slaves = from el in el_root.Elements("address").Elements("slaves")
                                    where (string)el.Attribute("slavenum") == this.textbox_Getwaynumber.Text
                                    select el;
                        // A match means a slave already uses this number; the message names the
                        // comport of the first match.
                        if (slaves.Count() > 0)
                        {
                            if (GlobalClass.Language == "zh")
                                MessageBox.Show("从站号已经被" + slaves.First().Attribute("comport").Value + "下的一个从站占用，请更改");
                            else
                                MessageBox.Show("The address has been used by the slave station under" + slaves.First().Attribute("comport").Value + " , please change");
                                IEnumerable<XElement> intport = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                                            where (string)el.Attribute("name") == "EHT1"
                                            select el;
                                textbox_Getwaynumber.Text =intport.First().Element("ModBusNo").Value;
                                textbox_Getwaynumber.Focus();
                        }
                    }
                }
            }
            catch
            {
                // Empty text is left alone so the box can be cleared while typing, and OK refuses
                // it later. Other text, for example "12a", is replaced by the stored number.
                if(textbox_Getwaynumber.Text!="")
                {
                          IEnumerable<XElement> intport = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                                  where (string)el.Attribute("name") == "EHT1"
                                  select el;
                   textbox_Getwaynumber.Text =intport.First().Element("ModBusNo").Value;
                   if(GlobalClass.Language=="zh")
                   {
                     MessageBox.Show("请输入范围为“1-247”的整数");
                   }
                   else 
                   {
                   	MessageBox.Show("Please enter an integer of \"1 - 247\"");
                   }  
                }
                
            }
        }

        /// <summary>
        /// Setting the text below raises TextChanged, so the stored number goes through the same
        /// checks when the form opens.
        /// </summary>
        private void DeviceSerialInf_Load(object sender, EventArgs e)
        {

            switch (GlobalClass.config.Root.Element("workinfo").Element("workmode").Value)
            {
                case "1":
                    combox_Getwaymodel.Text = "Transmission transparent(透传模式)";
                    break;
                case "2":
                    combox_Getwaymodel.Text = "Mapping model(映射模式)";
                    break;
            }
            IEnumerable<XElement> intport = from el in GlobalClass.config.Root.Element("InternetPort").Elements("IntPort")
                        where (string)el.Attribute("name") == "EHT1"
                        select el;
            textbox_Getwaynumber.Text = intport.First().Element("ModBusNo").Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two combo items come from the form's resources, and DropDownList limits the box to
        /// those items, so Load selects a mode only when its literal equals one of these resource
        /// strings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceSerialInf));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.combox_Getwaymodel = new System.Windows.Forms.ComboBox();
            this.textbox_Getwaynumber = new System.Windows.Forms.TextBox();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.OK_BTN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Name = "label2";
            // 
            // combox_Getwaymodel
            // 
            this.combox_Getwaymodel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.combox_Getwaymodel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.combox_Getwaymodel, "combox_Getwaymodel");
            this.combox_Getwaymodel.FormattingEnabled = true;
            this.combox_Getwaymodel.Items.AddRange(new object[] {
            resources.GetString("combox_Getwaymodel.Items"),
            resources.GetString("combox_Getwaymodel.Items1")});
            this.combox_Getwaymodel.Name = "combox_Getwaymodel";
            // 
            // textbox_Getwaynumber
            // 
            resources.ApplyResources(this.textbox_Getwaynumber, "textbox_Getwaynumber");
            this.textbox_Getwaynumber.Name = "textbox_Getwaynumber";
            this.textbox_Getwaynumber.TextChanged += new System.EventHandler(this.textbox_Getwaynumber_TextChanged);
            // 
            // cancel_btn
            // 
            this.cancel_btn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.cancel_btn, "cancel_btn");
            this.cancel_btn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.UseVisualStyleBackColor = false;
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // OK_BTN
            // 
            this.OK_BTN.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.OK_BTN, "OK_BTN");
            this.OK_BTN.ForeColor = System.Drawing.SystemColors.WindowText;
            this.OK_BTN.Name = "OK_BTN";
            this.OK_BTN.UseVisualStyleBackColor = false;
            this.OK_BTN.Click += new System.EventHandler(this.OK_BTN_Click);
            // 
            // DeviceSerialInf
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.OK_BTN);
            this.Controls.Add(this.textbox_Getwaynumber);
            this.Controls.Add(this.combox_Getwaymodel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DeviceSerialInf";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.DeviceSerialInf_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
