/*
 * Chooses a startup mode from the first command-line argument and then either shows the main
 * window with a fitting view model or shuts down. A registry key under LocalMachine disables the
 * program outright, and running with no arguments also ends it. With -Online, the app asks Checker
 * for licenses needing updates if the machine is online, and opens MainWindow on an
 * UpdateFoundViewModel only when that list is non-empty. -Offline opens MainWindow on a
 * NavigationViewModel. -InstallLicense installs the file named by the second argument and exits.
 */
namespace LicenseUpdaterApp
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows;
    using LicenseUpdaterApp.ViewModel;
    using LicenseUpdaterStandard.LicenseManagement;
    using LicenseUpdaterStandard.Utilities;
    using Microsoft.Win32;
    using Application = System.Windows.Application;

    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // This check runs before argument parsing, so the key's presence overrides every mode;
            // Environment.Exit ends the process at once instead of going through
            // Application.Shutdown.
            if (Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\WOW6432Node\\Lorvinia and Drabera\\LicenseUpdaterDisable") !=
                null)
            {
                // if exist Key we will exit the program  
                System.Environment.Exit(0);
            }
            // Each branch below lowercases and trims the first argument, so "-ONLINE" or " -online
            // " both select online mode, and any unrecognised value falls to the final shutdown.
            if (e.Args.Length == 0)
            {
                System.Environment.Exit(0);
            }
            else if (e.Args[0].ToLowerInvariant().Trim() == "-Online".ToLowerInvariant())
            {
                if (MachineInformation.IsMachineConnectedToInternet())
                {
                    ObservableCollection<KeyValuePair<string, DateTime>>
                        licensesToBeUpdated = Checker.CheckLicensesForUpdates();

                    if (licensesToBeUpdated.Count > 0)
                    {
                        var navigationVm = new NavigationViewModel
                        {
                            SelectedViewModel = new UpdateFoundViewModel(licensesToBeUpdated)
                        };

                        new MainWindow
                        { DataContext = navigationVm }.Show();

                    }
                    else
                    {
                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
            else if (e.Args[0].ToLowerInvariant().Trim() == "-Offline".ToLowerInvariant())
            {
                var navigationVm = new NavigationViewModel();

                new MainWindow
                { DataContext = navigationVm }.Show();
            }
            else if (e.Args[0].ToLowerInvariant().Trim() == "-InstallLicense".ToLowerInvariant())
            {
                Updater.InstallLicenseUpdateFile(new FileInfo(e.Args[1].ToLowerInvariant()));
                Application.Current.Shutdown();
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
        }
    }
}
