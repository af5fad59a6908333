/*
 * Static helpers that locate the game, install or remove the translation, and start the game.
 * Update and Uninstall reach the window through Application.Current.MainWindow, reading its
 * version fields and writing its controls, so they only work once that window is the application's
 * main window. An install turns on the testLocalization flag in config.blk, downloads the archive
 * to a temporary folder, replaces the lang folder with its contents, and writes the marker file.
 * Uninstall removes the marker and lang and takes the flag line back out.
 */
using System;
using System.Linq;
using System.Windows;
using System.IO;
using WT_bel_updater.Properties;
using ZIPPER;
using System.Net;
using System.Diagnostics;
using System.Reflection;

namespace WT_bel_updater
{
    public static class WT
    {
        private static string WT_filename = "aces.exe";
        /// <summary>
        /// This launcher, not the game exe, is what RunGame starts.
        /// </summary>
        private static string WT_filename_launcher = "launcher.exe";
        private static string WT_filename_version_client = "pkg_English.ver";
        private static string WT_filename_zip = "wt_be.zip";
        private static string WT_uri_be = "http://download.example/warthunder/be/wt_be.zip";

        /// <summary>
        /// Checks only the folder of the running program, so a copy placed inside the game folder
        /// finds it without a path being typed.
        /// </summary>
        public static string FindGameInWD()
        {
            string exepath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            
            string[] filenames = Directory.GetFiles(exepath, "*.*").Select(path => Path.GetFileName(path)).ToArray();

            if (Array.IndexOf(filenames, WT_filename) > -1)
            {
                return exepath;
            }
            else return null;
        }

        public static void Update(string dir, string update_version)
        {
            MainWindow wnd = Application.Current.MainWindow as MainWindow;

            wnd.WT_progressbar_download.Visibility = Visibility.Visible;

            Version ver_local_wt = new Version(wnd.WT_ver_local_wt);
            Version ver_online_l10n = new Version(wnd.WT_ver_online_l10n);
            if (ver_local_wt > ver_online_l10n)
            {
                MessageBoxResult result = MessageBox.Show(wnd.l10n_oldonlinetranslation_text(), wnd.l10n_oldtranslation_caption, MessageBoxButton.YesNo);
                if(result == MessageBoxResult.No) return;
            }

            string configFile = null;
            try
            {
                configFile = File.ReadAllText(Path.Combine(dir, "config.blk"));
                
                // A flag already set to yes is left alone and a no is flipped to yes. Otherwise
                // the line is inserted after "debug{", covering both line-ending styles. With no
                // such block, the file is written back unchanged.
                if(!(configFile.Contains("testLocalization:b=yes")))
                {
                    if (configFile.Contains("testLocalization:b=no"))
                    {
                        configFile = configFile.Replace("testLocalization:b=no", "testLocalization:b=yes");
                    }
                    else
                    {
                        configFile = configFile.Replace("debug{\n", "debug{\n  testLocalization:b=yes\n");
                        configFile = configFile.Replace("debug{\r\n", "debug{\r\n  testLocalization:b=yes\r\n");
                    }
                }
                File.WriteAllText(Path.Combine(dir, "config.blk"), configFile);
            }
            catch (Exception err)
            {
                // A config failure is only shown, and the download still goes ahead.
                MessageBox.Show(err.Message);
            }

            // A fresh random folder on each call keeps separate downloads from sharing a file.
            string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tempDirectory);
            WebClient wc1 = new WebClient();
            wc1.DownloadProgressChanged += (s, e) =>
            {
                wnd.WT_progressbar_download.Value = e.ProgressPercentage;
            };
            wc1.DownloadFileCompleted += (s, e) =>
            {
                wnd.WT_progressbar_download.Visibility = Visibility.Hidden;
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                    return;
                }
                try
                {
                    // The old lang folder is removed before extraction, so files missing from the
                    // new archive do not remain.
                    if (Directory.Exists(Path.Combine(dir, "lang\\")))
                        Directory.Delete(Path.Combine(dir, "lang\\"), true);
                    if (!ZipReflection.UnzipFile(Path.Combine(tempDirectory, WT_filename_zip), dir))
                    {
                        MessageBox.Show(ZipReflection.ErrorMessage);
                        return;
                    }
                    // The marker holds the online version just installed. Re-reading the local
                    // state then refreshes the labels and re-enables the buttons.
                    File.WriteAllText(Path.Combine(dir, "content", wnd.WT_filename_version_l10n), wnd.WT_ver_online_l10n);
                    wnd.initializeWT_local();
                    wnd.WT_label_status.Content = wnd.l10n_statusbar_update;
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message);
                }
            };
            wc1.DownloadFileAsync(new Uri(WT_uri_be), Path.Combine(tempDirectory, WT_filename_zip));
            // The buttons are disabled while the download runs and are turned back on by the
            // initializeWT_local call after a successful extraction.
            wnd.WT_button_play.IsEnabled = false;
            wnd.WT_button_uninstall.IsEnabled = false;
            wnd.WT_button_update.IsEnabled = false;

        }

        public static void RunGame(string dir)
        {
            Process.Start(Path.Combine(dir, WT_filename_launcher));
            // Starts the launcher and then ends this program at once.
            Process.GetCurrentProcess().Kill();
        }

        public static void Uninstall(string dir)
        {
            MainWindow wnd = Application.Current.MainWindow as MainWindow;
            try
            {
                if (File.Exists(Path.Combine(dir, "content", wnd.WT_filename_version_l10n)))
                    File.Delete(Path.Combine(dir, "content", wnd.WT_filename_version_l10n));
                if (Directory.Exists(Path.Combine(dir, "lang\\")))
                    Directory.Delete(Path.Combine(dir, "lang\\"), true);

                string configFile = File.ReadAllText(Path.Combine(dir, "config.blk"));
                if (configFile.Contains("testLocalization:b=yes"))
                {
                    // Only the exact two-space line that Update inserts is removed; a flag written
                    // in any other form stays. The file is written back either way.
                    configFile = configFile.Replace("\r\n  testLocalization:b=yes\r\n", "\r\n");
                    configFile = configFile.Replace("\n  testLocalization:b=yes\n", "\n");
                }
                File.WriteAllText(Path.Combine(dir, "config.blk"), configFile);

                wnd.WT_label_status.Content = wnd.l10n_statusbar_delete;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
            
        }
        
    }
}
