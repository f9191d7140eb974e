/*
 * Main window of a tray agent: the constructor builds the config manager, websocket handler, key
 * store loader and sign service, fills the certificate list and settings fields, connects, and
 * attaches a command handler whose results are prepended to a log list. The websocket and command
 * handlers report through events, and each UI update checks InvokeRequired before touching a
 * control. A user close hides the form, minimizing drops it from the taskbar, and the tray icon or
 * its menu restores it. The Exit menu item calls Application.Exit. An optional timer polls for
 * updates while the form lives.
 */
using FenneTia.Agent.Infrastructure;
using FenneTia.Agent.Sign;
using FenneTia.Agent.Tools;
using FenneTia.Agent.Transport.DTO;
using FenneTia.Agent.Config;
using FenneTia.Properties;
using Sentry;
using System;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace FenneTia
{
    public partial class MainForm : Form
    {
        private readonly KeyStoreLoader _store;
        private readonly WebSocketHandler _webSocketHandler;
        private readonly SignService _signService;
        private readonly SignCommandHandler _signCommandHandler;
        private readonly ConfigManager _configManager;
        /// <summary>
        /// Stays null unless updates are enabled in settings, which is why OnFormClosing checks it
        /// before stopping.
        /// </summary>
        private System.Windows.Forms.Timer updateCheckTimer;

        /// <summary>
        /// Order matters: _store and _configManager must exist before ReloadCerts and LoadSettings
        /// read them, and the status events are subscribed before Connect so the first state
        /// changes reach the label.
        /// </summary>
        public MainForm(bool minimized)
        {
            InitializeComponent();
            _configManager = new ConfigManager();
            _webSocketHandler = new WebSocketHandler(_configManager);
            _store = new KeyStoreLoader();
            _signService = new SignService();
            ReloadCerts();
            LoadSettings();
            VersionInput.Text = System.Windows.Forms.Application.ProductVersion;
            AppTypeInput.Text = SystemTools.IsDebugMode() ? "Debug" : "Release";

            // Index 0 is the attached signature; SignButton_Click treats any other index as
            // detached.
            SignTypeSelectBox.SelectedIndex = 0;

            _webSocketHandler.ChangeState += ConnectionStatusChanged;
            _webSocketHandler.ErrorMessageChanged += ChangeConnectionErrorMsg;
            _webSocketHandler.Connect();

            _signCommandHandler = new SignCommandHandler(_webSocketHandler, _store, _signService);
            _signCommandHandler.OnCommandHandled += CommandHandled;
           
            if (Settings.Default.updateEnabled)
            {
                InitializeUpdateCheckTimer();
            }

            // Minimizing in Load lets the form come up minimized, and the resize this causes runs
            // HideInTray to drop it from the taskbar.
            if (minimized) { Load += MainForm_Load; }

            SentrySdk.AddBreadcrumb("Main Form initialized", "MainForm");
        }

        private void InitializeUpdateCheckTimer()
        {
            // Forms timer, so ticks and the start of each update check run on the UI thread;
            // Interval is in milliseconds.
            updateCheckTimer = new System.Windows.Forms.Timer
            {
                Interval = Settings.Default.updateCheckInterval
            };

            updateCheckTimer.Tick += async (sender, e) => await UpdateManagerHelper.CheckForUpdates();
            updateCheckTimer.Start();

        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Base runs first so MainForm_FormClosing has already set Cancel for a user close; the
        /// timer is released only when the form really closes, so polling continues while hidden in
        /// the tray.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (updateCheckTimer != null && !e.Cancel)
            {
                updateCheckTimer.Stop();
                updateCheckTimer.Dispose();
            }
        }

        /// <summary>
        /// Control values are read here on the UI thread because the Task.Run body runs on a worker
        /// thread; an exception from Sign there resurfaces at the await and lands in the catch.
        /// </summary>
        private async void SignButton_Click(object sender, EventArgs e)
        {

            int selectedCertIndex = CertBox.SelectedIndex;
            if (selectedCertIndex == -1)
            {
                MessageBox.Show("Выберете сертификат");
                return;
            }

            int selectedTypeIndex = SignTypeSelectBox.SelectedIndex;
            // Empty input gives a zero-byte array, which is still passed to Sign.
            byte[] dataToSign = Encoding.UTF8.GetBytes(DataToSignInput.Text);
            // The cast relies on ReloadCerts adding only CertBundle items.
            CertBundle certBundle = (CertBundle)CertBox.Items[selectedCertIndex];
            try
            {
                await Task.Run(() =>
                {
                    bool detachedSign = selectedTypeIndex != 0;
                    byte[] signature = _signService.Sign(certBundle, dataToSign, detachedSign);
                    // Base64 turns every 3 signature bytes into 4 characters, e.g. a 30-byte
                    // signature shows as 40 characters.
                    string result = Convert.ToBase64String(signature);
                    UpdateSignResult(result);
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при подписании: " + ex.Message);
            }
        }
        /// <summary>
        /// Called from the Task.Run worker, so InvokeRequired is normally true and Invoke blocks
        /// the worker until the UI thread has set the text.
        /// </summary>
        private void UpdateSignResult(string text)
        {
            if (SignResultTextBox.InvokeRequired)
            {
                SignResultTextBox.Invoke(new Action(() => SignResultTextBox.Text = text));
            }
            else
            {
                SignResultTextBox.Text = text;
            }
        }

        /// <summary>
        /// Needed because the list box is owner-drawn; e.Index is -1 when there is nothing to draw,
        /// such as an empty list.
        /// </summary>
        private void CertBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            var lb = sender as ListBox;
            var certBundle = lb.Items[e.Index] as CertBundle;
            e.DrawBackground();
            Brush brush;
            String text = certBundle.Certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
            // A certificate without a private key is drawn in red with a suffix saying so, since
            // signing with it cannot work.
            if (!certBundle.Certificate.HasPrivateKey)
            {
                brush = Brushes.Red;
                text += " (нет закрытого ключа)";
            }
            else
            {
                brush = Brushes.Black;
            }
                
            e.Graphics.DrawString(text, e.Font, brush, e.Bounds);
            e.DrawFocusRectangle();
        }

        private void ReloadCerts()
        {
            // Clearing first keeps repeated reloads from duplicating entries; any selection is
            // lost.
            CertBox.Items.Clear();
            var certs = _store.ReloadStore();
            foreach (var cert in certs)
            {
                CertBox.Items.Add(cert);
            }
        }

        /// <summary>
        /// Shows serial number, simple name, subject, the bundle's Title and expiry date of the
        /// selected certificate in one message box.
        /// </summary>
        private void CertBox_MouseDoubleClick(object sender, EventArgs e)
        {
            int selectedCertIndex = CertBox.SelectedIndex;
            if (selectedCertIndex == -1)
            {
                MessageBox.Show("Select certificate");
                return;
            }
            CertBundle selectedCert = (CertBundle)CertBox.Items[selectedCertIndex];
            MessageBox.Show(
                "Серийный номер: " + selectedCert.Certificate.GetSerialNumberString() + "\n"+
                "Название: " + selectedCert.Certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false) + "\n" +
                "Субъект: " + selectedCert.Certificate.Subject + "\n" +
                "Строка поиска PrivoRio: " + selectedCert.Title + "\n" +
                "Дата окончания действия: " + selectedCert.Certificate.GetExpirationDateString(), 
                "Инфо о сертификате");
        }

        private async void SaveSettingsButton_Click(object sender, EventArgs e)
        {
            try
            {
                string agentKey = AgentKeySetting.Text;
                // Guid.Parse throws on malformed input; the catch then shows the message and
                // returns, so nothing is saved and no reconnect happens.
                Guid agentUuid = Guid.Parse(AgentUuidSetting.Text);
                AppConfig config = _configManager.GetConfig(false);
                config.AgentUuid = agentUuid;
                config.AgentKey = agentKey;
                _configManager.SaveConfiguration(config);
                // Re-tags the Sentry scope with the new UUID right after it is saved.
                SentryScope.InitScope(agentUuid);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при сохранении настроек: " + ex.Message);
                return;
            }
            // Outside the try, so a reconnect failure is not reported by this handler's message
            // box.
            await _webSocketHandler.TryReconnect();
        }

        private void LoadSettings()
        {
            AppConfig config = _configManager.GetConfig(false);
            AgentKeySetting.Text = config.AgentKey;
            AgentUuidSetting.Text = config.AgentUuid.ToString();
            // Sets the Sentry scope from the stored UUID at startup, matching what
            // SaveSettingsButton_Click does after a change.
            SentryScope.InitScope(config.AgentUuid);
        }

        private async void ReconnectButton_Click(object sender, EventArgs e)
        {
            await _webSocketHandler.TryReconnect();
        }

        /// <summary>
        /// Any status not listed leaves the label text unchanged.
        /// </summary>
        private void ConnectionStatusChanged(object sender, WebSocketStatus sessionStatus)
        {
            switch (sessionStatus)
            {
                case WebSocketStatus.Connecting:
                    ChangeConnectionStatus("Статус подключения: Подключение...");
                    break;
                case WebSocketStatus.Connected:
                    ChangeConnectionStatus("Статус подключения: Подключено");
                    break;
                case WebSocketStatus.Authenticated:
                    ChangeConnectionStatus("Статус подключения: Подключено и авторизовано");
                    break;
                case WebSocketStatus.NotAuthenticated:
                    ChangeConnectionStatus("Статус подключения: Не авторизовано");
                    break;
                case WebSocketStatus.Disconnected:
                    ChangeConnectionStatus("Статус подключения: Отсутствует");
                    break;
            }
        }

        private void ChangeConnectionStatus(string text)
        {
            if (ConnectionStatusLabel.InvokeRequired)
            {
                ConnectionStatusLabel.Invoke(new Action(() => ConnectionStatusLabel.Text = text));
            }
            else
            {
                ConnectionStatusLabel.Text = text;
            }
        }

        private void ChangeConnectionErrorMsg(object sender, string errorMsg)
        {
            if (ConnectionErrorTextBox.InvokeRequired)
            {
                ConnectionErrorTextBox.Invoke(new Action(() => ConnectionErrorTextBox.Text = errorMsg));
            }
            else
            {
                ConnectionErrorTextBox.Text = errorMsg;
            }
        }

        /// <summary>
        /// Null results are ignored; a result counts as OK only when Error is null.
        /// </summary>
        private void CommandHandled(object sender, ResultDto result)
        {
            if (result == null) return;
            var status = result.Error == null ? "OK" : "ERROR";
            // Produces e.g. "<local time> - <command uuid> - ERROR", with the time formatted by
            // the current culture.
            var resultText = $"{DateTime.Now} - {result.CommandUuid} - {status}";
            if (CommandsListBox.InvokeRequired)
            {
                // Inserting at index 0 keeps the newest command at the top.
                CommandsListBox.Invoke(new Action(() => CommandsListBox.Items.Insert(0, resultText)));
            }
            else
            {
                CommandsListBox.Items.Insert(0, resultText);
            }
        }
    
        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            SentrySdk.AddBreadcrumb("Manual exit button pressed", "MainForm");
            Application.Exit();
        }


        /// <summary>
        /// Fires on every size change, including minimize; HideInTray acts only in the minimized
        /// state.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            HideInTray();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is turned into hiding; other reasons, such as the Application.Exit
            // call from the Exit menu item, let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RestoreFromTray();
        }

        private void HideInTray()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = false;
            }
        }

        private void RestoreFromTray()
        {
            // ShowInTaskbar is restored first so the window returns to the taskbar; Show is needed
            // when MainForm_FormClosing has hidden it.
            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
            if (!this.Visible)
                this.Show();
        }

        private void ShowMenuItem_Click(object sender, EventArgs e) => RestoreFromTray();

        private void ReloadCertsButton_Click(object sender, EventArgs e)
        {
            ReloadCerts();
        }
    }
}
