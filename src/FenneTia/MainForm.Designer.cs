using System.ComponentModel;
namespace FenneTia
{
    partial class MainForm
    {
        private IContainer components = null;
        private System.Windows.Forms.ListBox CertBox;
        private System.Windows.Forms.TextBox DataToSignInput;
        private System.Windows.Forms.TextBox SignResultTextBox;
        private System.Windows.Forms.Button SignButton;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.TabPage TestTab;
        private System.Windows.Forms.TabPage SettingsTab;
        private System.Windows.Forms.Button SaveSettingsButton;
        private System.Windows.Forms.TextBox AgentKeySetting;
        private System.Windows.Forms.Label AgentKeyLabel;
        private System.Windows.Forms.TextBox AgentUuidSetting;
        private System.Windows.Forms.Label AgentUuidLabel;
        private System.Windows.Forms.Label ConnectionStatusLabel;
        private System.Windows.Forms.Button ReconnectButton;
        private System.Windows.Forms.Label ConnectionTitleLabel;
        private System.Windows.Forms.TextBox ConnectionErrorTextBox;
        private System.Windows.Forms.Label SignTestLabel;
        private System.Windows.Forms.ComboBox SignTypeSelectBox;
        private System.Windows.Forms.ListBox CommandsListBox;
        private System.Windows.Forms.NotifyIcon NotifyIcon;
        private System.Windows.Forms.ContextMenuStrip ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem ShowMenuItem;
        private System.Windows.Forms.ToolStripSeparator Separator;
        private System.Windows.Forms.ToolStripMenuItem ExitMenuItem;
        private System.Windows.Forms.Button ReloadCertsButton;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.TextBox VersionInput;
        private System.Windows.Forms.Label AboutAppLabel;
        private System.Windows.Forms.Label AppTypeLabel;
        private System.Windows.Forms.TextBox AppTypeInput;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container(); 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.CertBox = new System.Windows.Forms.ListBox();
            this.SignButton = new System.Windows.Forms.Button();
            this.DataToSignInput = new System.Windows.Forms.TextBox();
            this.SignResultTextBox = new System.Windows.Forms.TextBox();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.TestTab = new System.Windows.Forms.TabPage();
            this.ReloadCertsButton = new System.Windows.Forms.Button();
            this.CommandsListBox = new System.Windows.Forms.ListBox();
            this.SignTypeSelectBox = new System.Windows.Forms.ComboBox();
            this.SignTestLabel = new System.Windows.Forms.Label();
            this.ConnectionTitleLabel = new System.Windows.Forms.Label();
            this.ConnectionErrorTextBox = new System.Windows.Forms.TextBox();
            this.ReconnectButton = new System.Windows.Forms.Button();
            this.ConnectionStatusLabel = new System.Windows.Forms.Label();
            this.SettingsTab = new System.Windows.Forms.TabPage();
            this.AppTypeLabel = new System.Windows.Forms.Label();
            this.AppTypeInput = new System.Windows.Forms.TextBox();
            this.AboutAppLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.VersionInput = new System.Windows.Forms.TextBox();
            this.AgentUuidSetting = new System.Windows.Forms.TextBox();
            this.AgentUuidLabel = new System.Windows.Forms.Label();
            this.SaveSettingsButton = new System.Windows.Forms.Button();
            this.AgentKeySetting = new System.Windows.Forms.TextBox();
            this.AgentKeyLabel = new System.Windows.Forms.Label();
            this.NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ShowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator = new System.Windows.Forms.ToolStripSeparator();
            this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainTabControl.SuspendLayout();
            this.TestTab.SuspendLayout();
            this.SettingsTab.SuspendLayout();
            this.ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // CertBox
            // 
            this.CertBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.CertBox.FormattingEnabled = true;
            this.CertBox.ItemHeight = 20;
            this.CertBox.Location = new System.Drawing.Point(28, 90);
            this.CertBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CertBox.Name = "CertBox";
            this.CertBox.Size = new System.Drawing.Size(550, 244);
            this.CertBox.TabIndex = 1;
            this.CertBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CertBox_DrawItem);
            this.CertBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CertBox_MouseDoubleClick);
            // 
            // SignButton
            // 
            this.SignButton.Location = new System.Drawing.Point(466, 353);
            this.SignButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SignButton.Name = "SignButton";
            this.SignButton.Size = new System.Drawing.Size(112, 38);
            this.SignButton.TabIndex = 0;
            this.SignButton.Text = "Подписать";
            this.SignButton.UseVisualStyleBackColor = true;
            this.SignButton.Click += new System.EventHandler(this.SignButton_Click);
            // 
            // DataToSignInput
            // 
            this.DataToSignInput.Location = new System.Drawing.Point(23, 357);
            this.DataToSignInput.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.DataToSignInput.Name = "DataToSignInput";
            this.DataToSignInput.Size = new System.Drawing.Size(267, 26);
            this.DataToSignInput.TabIndex = 2;
            this.DataToSignInput.Text = "DataToSign";
            // 
            // SignResultTextBox
            // 
            this.SignResultTextBox.Location = new System.Drawing.Point(23, 402);
            this.SignResultTextBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SignResultTextBox.Multiline = true;
            this.SignResultTextBox.Name = "SignResultTextBox";
            this.SignResultTextBox.ReadOnly = true;
            this.SignResultTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.SignResultTextBox.Size = new System.Drawing.Size(555, 231);
            this.SignResultTextBox.TabIndex = 3;
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.TestTab);
            this.MainTabControl.Controls.Add(this.SettingsTab);
            this.MainTabControl.Location = new System.Drawing.Point(2, 0);
            this.MainTabControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(1201, 692);
            this.MainTabControl.TabIndex = 4;
            // 
            // TestTab
            // 
            this.TestTab.Controls.Add(this.ReloadCertsButton);
            this.TestTab.Controls.Add(this.CommandsListBox);
            this.TestTab.Controls.Add(this.SignTypeSelectBox);
            this.TestTab.Controls.Add(this.SignTestLabel);
            this.TestTab.Controls.Add(this.ConnectionTitleLabel);
            this.TestTab.Controls.Add(this.ConnectionErrorTextBox);
            this.TestTab.Controls.Add(this.ReconnectButton);
            this.TestTab.Controls.Add(this.ConnectionStatusLabel);
            this.TestTab.Controls.Add(this.CertBox);
            this.TestTab.Controls.Add(this.SignButton);
            this.TestTab.Controls.Add(this.DataToSignInput);
            this.TestTab.Controls.Add(this.SignResultTextBox);
            this.TestTab.Location = new System.Drawing.Point(4, 29);
            this.TestTab.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.TestTab.Name = "TestTab";
            this.TestTab.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.TestTab.Size = new System.Drawing.Size(1193, 659);
            this.TestTab.TabIndex = 0;
            this.TestTab.Text = "Проверка";
            this.TestTab.UseVisualStyleBackColor = true;
            // 
            // ReloadCertsButton
            // 
            this.ReloadCertsButton.Location = new System.Drawing.Point(28, 47);
            this.ReloadCertsButton.Name = "ReloadCertsButton";
            this.ReloadCertsButton.Size = new System.Drawing.Size(97, 35);
            this.ReloadCertsButton.TabIndex = 11;
            this.ReloadCertsButton.Text = "Обновить";
            this.ReloadCertsButton.UseVisualStyleBackColor = true;
            this.ReloadCertsButton.Click += new System.EventHandler(this.ReloadCertsButton_Click);
            // 
            // CommandsListBox
            // 
            this.CommandsListBox.FormattingEnabled = true;
            this.CommandsListBox.ItemHeight = 20;
            this.CommandsListBox.Location = new System.Drawing.Point(605, 392);
            this.CommandsListBox.Name = "CommandsListBox";
            this.CommandsListBox.Size = new System.Drawing.Size(550, 244);
            this.CommandsListBox.TabIndex = 10;
            // 
            // SignTypeSelectBox
            // 
            this.SignTypeSelectBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SignTypeSelectBox.FormattingEnabled = true;
            this.SignTypeSelectBox.Items.AddRange(new object[] {
            "Присоединенная",
            "Отсоединенная"});
            this.SignTypeSelectBox.Location = new System.Drawing.Point(297, 357);
            this.SignTypeSelectBox.Name = "SignTypeSelectBox";
            this.SignTypeSelectBox.Size = new System.Drawing.Size(162, 28);
            this.SignTypeSelectBox.TabIndex = 9;
            // 
            // SignTestLabel
            // 
            this.SignTestLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.SignTestLabel.Location = new System.Drawing.Point(18, 23);
            this.SignTestLabel.Name = "SignTestLabel";
            this.SignTestLabel.Size = new System.Drawing.Size(550, 25);
            this.SignTestLabel.TabIndex = 8;
            this.SignTestLabel.Text = "Проверка сертификатов";
            this.SignTestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ConnectionTitleLabel
            // 
            this.ConnectionTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ConnectionTitleLabel.Location = new System.Drawing.Point(605, 23);
            this.ConnectionTitleLabel.Name = "ConnectionTitleLabel";
            this.ConnectionTitleLabel.Size = new System.Drawing.Size(550, 25);
            this.ConnectionTitleLabel.TabIndex = 7;
            this.ConnectionTitleLabel.Text = "Подключение к PrivoRio";
            this.ConnectionTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ConnectionErrorTextBox
            // 
            this.ConnectionErrorTextBox.Location = new System.Drawing.Point(605, 99);
            this.ConnectionErrorTextBox.Multiline = true;
            this.ConnectionErrorTextBox.Name = "ConnectionErrorTextBox";
            this.ConnectionErrorTextBox.ReadOnly = true;
            this.ConnectionErrorTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ConnectionErrorTextBox.Size = new System.Drawing.Size(550, 235);
            this.ConnectionErrorTextBox.TabIndex = 6;
            // 
            // ReconnectButton
            // 
            this.ReconnectButton.Location = new System.Drawing.Point(792, 340);
            this.ReconnectButton.Name = "ReconnectButton";
            this.ReconnectButton.Size = new System.Drawing.Size(174, 43);
            this.ReconnectButton.TabIndex = 5;
            this.ReconnectButton.Text = "Переподключиться";
            this.ReconnectButton.UseVisualStyleBackColor = true;
            this.ReconnectButton.Click += new System.EventHandler(this.ReconnectButton_Click);
            // 
            // ConnectionStatusLabel
            // 
            this.ConnectionStatusLabel.Location = new System.Drawing.Point(605, 58);
            this.ConnectionStatusLabel.Name = "ConnectionStatusLabel";
            this.ConnectionStatusLabel.Size = new System.Drawing.Size(550, 20);
            this.ConnectionStatusLabel.TabIndex = 4;
            this.ConnectionStatusLabel.Text = "Статус подключения: Отсутствует";
            this.ConnectionStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SettingsTab
            // 
            this.SettingsTab.Controls.Add(this.AppTypeLabel);
            this.SettingsTab.Controls.Add(this.AppTypeInput);
            this.SettingsTab.Controls.Add(this.AboutAppLabel);
            this.SettingsTab.Controls.Add(this.VersionLabel);
            this.SettingsTab.Controls.Add(this.VersionInput);
            this.SettingsTab.Controls.Add(this.AgentUuidSetting);
            this.SettingsTab.Controls.Add(this.AgentUuidLabel);
            this.SettingsTab.Controls.Add(this.SaveSettingsButton);
            this.SettingsTab.Controls.Add(this.AgentKeySetting);
            this.SettingsTab.Controls.Add(this.AgentKeyLabel);
            this.SettingsTab.Location = new System.Drawing.Point(4, 29);
            this.SettingsTab.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SettingsTab.Name = "SettingsTab";
            this.SettingsTab.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SettingsTab.Size = new System.Drawing.Size(1193, 659);
            this.SettingsTab.TabIndex = 1;
            this.SettingsTab.Text = "Настройка";
            this.SettingsTab.UseVisualStyleBackColor = true;
            // 
            // AppTypeLabel
            // 
            this.AppTypeLabel.AutoSize = true;
            this.AppTypeLabel.Location = new System.Drawing.Point(705, 67);
            this.AppTypeLabel.Name = "AppTypeLabel";
            this.AppTypeLabel.Size = new System.Drawing.Size(40, 20);
            this.AppTypeLabel.TabIndex = 10;
            this.AppTypeLabel.Text = "Тип:";
            // 
            // AppTypeInput
            // 
            this.AppTypeInput.Location = new System.Drawing.Point(751, 64);
            this.AppTypeInput.Name = "AppTypeInput";
            this.AppTypeInput.ReadOnly = true;
            this.AppTypeInput.Size = new System.Drawing.Size(250, 26);
            this.AppTypeInput.TabIndex = 9;
            // 
            // AboutAppLabel
            // 
            this.AboutAppLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.AboutAppLabel.Location = new System.Drawing.Point(595, 3);
            this.AboutAppLabel.Name = "AboutAppLabel";
            this.AboutAppLabel.Size = new System.Drawing.Size(550, 25);
            this.AboutAppLabel.TabIndex = 8;
            this.AboutAppLabel.Text = "О приложении";
            this.AboutAppLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(677, 35);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(68, 20);
            this.VersionLabel.TabIndex = 6;
            this.VersionLabel.Text = "Версия:";
            // 
            // VersionInput
            // 
            this.VersionInput.Location = new System.Drawing.Point(751, 32);
            this.VersionInput.Name = "VersionInput";
            this.VersionInput.ReadOnly = true;
            this.VersionInput.Size = new System.Drawing.Size(250, 26);
            this.VersionInput.TabIndex = 5;
            // 
            // AgentUuidSetting
            // 
            this.AgentUuidSetting.Location = new System.Drawing.Point(8, 32);
            this.AgentUuidSetting.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.AgentUuidSetting.Name = "AgentUuidSetting";
            this.AgentUuidSetting.Size = new System.Drawing.Size(474, 26);
            this.AgentUuidSetting.TabIndex = 4;
            // 
            // AgentUuidLabel
            // 
            this.AgentUuidLabel.AutoSize = true;
            this.AgentUuidLabel.Location = new System.Drawing.Point(8, 7);
            this.AgentUuidLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AgentUuidLabel.Name = "AgentUuidLabel";
            this.AgentUuidLabel.Size = new System.Drawing.Size(97, 20);
            this.AgentUuidLabel.TabIndex = 3;
            this.AgentUuidLabel.Text = "Agent UUID";
            // 
            // SaveSettingsButton
            // 
            this.SaveSettingsButton.Location = new System.Drawing.Point(8, 148);
            this.SaveSettingsButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.SaveSettingsButton.Name = "SaveSettingsButton";
            this.SaveSettingsButton.Size = new System.Drawing.Size(112, 35);
            this.SaveSettingsButton.TabIndex = 2;
            this.SaveSettingsButton.Text = "Сохранить";
            this.SaveSettingsButton.UseVisualStyleBackColor = true;
            this.SaveSettingsButton.Click += new System.EventHandler(this.SaveSettingsButton_Click);
            // 
            // AgentKeySetting
            // 
            this.AgentKeySetting.Location = new System.Drawing.Point(8, 102);
            this.AgentKeySetting.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.AgentKeySetting.MaxLength = 64;
            this.AgentKeySetting.Name = "AgentKeySetting";
            this.AgentKeySetting.Size = new System.Drawing.Size(474, 26);
            this.AgentKeySetting.TabIndex = 1;
            // 
            // AgentKeyLabel
            // 
            this.AgentKeyLabel.AutoSize = true;
            this.AgentKeyLabel.Location = new System.Drawing.Point(12, 77);
            this.AgentKeyLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.AgentKeyLabel.Name = "AgentKeyLabel";
            this.AgentKeyLabel.Size = new System.Drawing.Size(82, 20);
            this.AgentKeyLabel.TabIndex = 0;
            this.AgentKeyLabel.Text = "Agent Key";
            // 
            // NotifyIcon
            // 
            this.NotifyIcon.ContextMenuStrip = this.ContextMenu;
            this.NotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("NotifyIcon.Icon")));
            this.NotifyIcon.Text = "LanroVel.Agent";
            this.NotifyIcon.Visible = true;
            this.NotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseDoubleClick);
            // 
            // ContextMenu
            // 
            this.ContextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowMenuItem,
            this.Separator,
            this.ExitMenuItem});
            this.ContextMenu.Name = "ContextMenu";
            this.ContextMenu.Size = new System.Drawing.Size(155, 74);
            // 
            // ShowMenuItem
            // 
            this.ShowMenuItem.Name = "ShowMenuItem";
            this.ShowMenuItem.Size = new System.Drawing.Size(154, 32);
            this.ShowMenuItem.Text = "Открыть";
            this.ShowMenuItem.Click += new System.EventHandler(this.ShowMenuItem_Click);
            // 
            // Separator
            // 
            this.Separator.Name = "Separator";
            this.Separator.Size = new System.Drawing.Size(151, 6);
            // 
            // ExitMenuItem
            // 
            this.ExitMenuItem.Name = "ExitMenuItem";
            this.ExitMenuItem.Size = new System.Drawing.Size(154, 32);
            this.ExitMenuItem.Text = "Выйти";
            this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1207, 695);
            this.Controls.Add(this.MainTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MainForm";
            this.Text = "LanroVel.Agent";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.MainTabControl.ResumeLayout(false);
            this.TestTab.ResumeLayout(false);
            this.TestTab.PerformLayout();
            this.SettingsTab.ResumeLayout(false);
            this.SettingsTab.PerformLayout();
            this.ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
