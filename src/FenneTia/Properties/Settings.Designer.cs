namespace FenneTia.Properties {
    /// <summary>
    ///   Класс строго типизированных параметров конфигурации, обеспечивает доступ к параметрам во время выполнения.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        ///   Базовый URL для подключения к LanroVel Agent Proxy
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("wss://proxy.example/agent-proxy/connect")]
        public string baseUrl {
            get {
                return ((string)(this["baseUrl"]));
            }
        }
        
        /// <summary>
        ///   Интервал опроса LanroVel Agent Proxy, миллисекунды
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int healthcheckPeriodMs {
            get {
                return ((int)(this["healthcheckPeriodMs"]));
            }
        }
        
        /// <summary>
        ///   Max размер отправляемого сообщения в байтах
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("65536")]
        public int outboxBufferSize {
            get {
                return ((int)(this["outboxBufferSize"]));
            }
        }
        
        /// <summary>
        ///   Max размер принимаемого сообщения в байтах
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("65536")]
        public int inboxBufferSize {
            get {
                return ((int)(this["inboxBufferSize"]));
            }
        }
        
        /// <summary>
        ///   Интервал повторной попытки подключения, миллисекунды
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60000")]
        public int reconnectPeriod {
            get {
                return ((int)(this["reconnectPeriod"]));
            }
        }
        
        /// <summary>
        ///   URL для проверки обновлений
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://cdn.example/agent/")]
        public string updateUrl {
            get {
                return ((string)(this["updateUrl"]));
            }
        }
        
        /// <summary>
        ///   Частота проверки обновлений, мс
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300000")]
        public int updateCheckInterval {
            get {
                return ((int)(this["updateCheckInterval"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://SENTRY_PUBLIC_KEY@sentry.example/5")]
        public string sentryDsn {
            get {
                return ((string)(this["sentryDsn"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool updateEnabled {
            get {
                return ((bool)(this["updateEnabled"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool sentryEnabled {
            get {
                return ((bool)(this["sentryEnabled"]));
            }
        }
    }
}
