using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Sentry;

namespace FenneTia.Agent.Tools;

public class SystemTools
{
    string _systemId;
    
    public string GetId()
    {
        if (_systemId == null)
        {
            try
            {
                // Get the IP address of the computer
                var ipAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .FirstOrDefault(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);

                if (ipAddress is not null)
                {
                    var networkInterface = NetworkInterface.GetAllNetworkInterfaces()
                        .FirstOrDefault(ni =>
                            ni.GetIPProperties().UnicastAddresses.Any(ip => ip.Address.Equals(ipAddress)));

                    if (networkInterface is not null)
                    {
                        // Get the MAC address of the network interface
                        _systemId = ConvertMacToString(networkInterface.GetPhysicalAddress().GetAddressBytes());
                    }
                    else
                    {
                        // Get the computer name
                        _systemId = GetComputerName();
                    }
                }
                else
                {
                    // Get the computer name
                    _systemId = GetComputerName();
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
                SentrySdk.AddBreadcrumb(
                    message: "Cant determine mac or computer name. Generating guid instead",
                    category: "SystemTools",
                    level: BreadcrumbLevel.Error);
            }
        }
        
        if (string.IsNullOrEmpty(_systemId))
        {
            _systemId = Guid.NewGuid().ToString();
        }
        
        return _systemId;
    }

    private string GetComputerName()
    {
        var computerName = Dns.GetHostName();
        if (string.IsNullOrEmpty(computerName))
        {
            throw new InvalidOperationException("Can't get computer name");
        }

        return computerName;
    }

    private static string ConvertMacToString(byte[] mac)
    {
        return string.Join("-", mac.Select(b => b.ToString("X2")));
    }
    
    public static bool IsDebugMode()
    {
        #if DEBUG
        return true;
        #else
        return false;
        #endif
    }
    
    public static void AddToStartup()
    {
        try
        {
            var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            registryKey.SetValue(System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ExecutablePath + " --minimized");
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }
    }
    
    public static void RemoveFromStartup()
    {
        try
        {
            var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            registryKey.DeleteValue(System.Windows.Forms.Application.ProductName);
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }
    }
}
