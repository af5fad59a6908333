/*
 * Finds a game folder, reads the installed game and translation versions from the .ver files in
 * its content subfolder, and fetches the available translation version from a remote text file to
 * decide which buttons are enabled. The constructor reads the local state first and then starts an
 * asynchronous download; its completion handler stores the online version and rechecks the
 * buttons. The public version and path fields are shared state that the static WT class also reads
 * and changes through Application.Current.MainWindow. update_checkavaibility has to run after any
 * of these fields changes so the buttons match them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Resources;
using System.Windows.Media.Effects;

using System.Net;
using System.IO;
using WT_bel_updater.Properties;

namespace WT_bel_updater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // The named controls used below exist only after InitializeComponent, so every other
            // step comes after it. The remote version arrives later, so the first button check
            // runs while WT_ver_online_l10n is still null and the update button starts disabled.
            InitializeComponent();

            // Инициализация локализации
            localize_be();

            // Инициализация объектов
            WT_progressbar_download.Visibility = Visibility.Hidden;
            // This label is cleared here and before each action, and later receives the install
            // and removal success texts.
            WT_label_status.Content = "";

            // При запуске программы загружаем данные о текущей локальной версии игры
            initializeWT_local();

            // Подключение к удалённому репозиторию и загрузка данных о доступной версии
            initializeWT_remote();
        }

        /// <summary>
        /// WT_path stays null when the textbox is empty and the program's own folder holds no
        /// WT_filename. The presence of that exe is what marks a folder as a game folder.
        /// </summary>
        public string WT_path, WT_filename = "aces.exe";
        /// <summary>
        /// A null value means unknown or not found. Non-null values are parsed with System.Version
        /// wherever they are compared, so they must be dotted numbers.
        /// </summary>
        public string WT_ver_local_wt, WT_ver_local_l10n, WT_ver_online_l10n;
        /// <summary>
        /// Marker file that an install writes into content. Its presence means the translation is
        /// installed, and it is skipped when the game version is computed.
        /// </summary>
        public string WT_filename_version_l10n = "pkg_Belarusian.ver";
        public string l10n_statusbar_update,
                      l10n_statusbar_delete,
                      l10n_oldtranslation_caption;

        #region Localization
        /// Беларуская лакалізацыя
        private void localize_be()
        {
            Launcher_label_wtpath.Content = "Папка з WarThunder";

            Launcher_label_ver_local.Content = "На вашым кампутары:";
            Launcher_label_ver_online.Content = "Даступна для ўсталявання:";
            Launcher_label_ver_local_l10n.Content = "Версія перакладу:";
            Launcher_label_ver_local_wt.Content = "Версія гульні:";
            Launcher_label_ver_online_l10n.Content = "Версія перакладу:";

            WT_button_browsepath.Content = "Агляд";
            WT_button_play.Content = "Гуляць";
            WT_button_uninstall.Content = "Выдаліць";
            WT_button_update.Content = "Усталяваць/абнавіць";

            l10n_statusbar_update = "Лакалізацыя паспяхова ўсталявана.";
            l10n_statusbar_delete = "Лакалізацыя паспяхова выдалена.";

            l10n_oldtranslation_caption = "Увага!";
        }
        /// <summary>
        /// Each call builds the text anew so that it shows the current version fields. WT.Update
        /// shows it when the game is newer than the online translation.
        /// </summary>
        public string l10n_oldonlinetranslation_text()
        {
            return "Версія беларускай лакалізацыі, якую вы хочаце ўсталяваць (" + WT_ver_online_l10n + "), старэйшая за актуальную версію гульні (" + WT_ver_local_wt + ")." +
                   "\n\nКалі ўсталяваць гэтую версію лакалізацыі, некаторыя радкі і паведамленні, што з'явіліся ў гульні пасля выхаду патча " +
                   WT_ver_online_l10n + ", могуць не паказвацца або паказвацца некарэктна." +
                   "\n\nУсё роўна спампаваць і ўсталяваць беларусізацыю?";
        }
        /// <summary>
        /// Shown by the play button when the installed translation is older than the online one.
        /// </summary>
        public string l10n_oldofflinetranslation_text()
        {
            return "Даступная версія перакладу (" + WT_ver_online_l10n + "), якая свяжэйшая за ўсталяваную на вашым кампутары (" + WT_ver_local_l10n +
                   "), але вы не ўсталявалі яе сабе.\n\nЦі сапраўды хочаце запусціць гульню без абнаўлення перакладу да свяжэйшага?";

        }
        /// <summary>
        /// Shown by the play button when the marker file is absent, whatever the online version is.
        /// </summary>
        public string l10n_notranslation_text()
        {
            return "Даступная версія перакладу (" + WT_ver_online_l10n + "), але вы не ўсталявалі яе сабе.\n\nЦі сапраўды хочаце запусціць гульню без усталявання перакладу?";

        }
        #endregion

        /// <summary>
        /// Resets both local versions and then resolves the folder. Non-empty textbox text always
        /// wins; otherwise the program's own folder is tried and copied into the textbox.
        /// </summary>
        public void initializeWT_local()
        {
            WT_ver_local_l10n = null;
            WT_ver_local_wt = null;

            WT_label_ver_local_wt.Content = "";
            WT_label_ver_local_l10n.Content = "";

            if (WT_textbox_path.Text != "")
            {
                WT_path = WT_textbox_path.Text;
            }
            else
            {
                WT_path = WT.FindGameInWD();
                if (WT_path != null)
                {
                    WT_textbox_path.Text = WT_path;
                }
            }

            // The folder and its content subfolder must both exist; otherwise both versions stay
            // null and the labels stay empty.
            if (WT_path != null && Directory.Exists(WT_path) && Directory.Exists(System.IO.Path.Combine(WT_path, "content")))
            {
                // Only bare file names are kept, so the IndexOf checks below are exact,
                // case-sensitive name matches.
                string[] filenames = Directory.GetFiles(WT_path, "*.*").Select(path => System.IO.Path.GetFileName(path)).ToArray();
                string[] version_filenames = Directory.GetFiles(System.IO.Path.Combine(WT_path, "content"), "*.ver").Select(path => System.IO.Path.GetFileName(path)).ToArray();

                // Проверяем наличие основного exe-файла игры.
                if (Array.IndexOf(filenames, WT_filename) > -1)
                {
                    // Проходим по файлам с информацией о версии и выбираем самыую новую версию из имеющихся.
                    Version local = new Version("0.0.0.0");
                    string localstring;
                    Version localbuffer;
                    foreach (String filename in version_filenames)
                    {
                        // Пропускаем файл с версией перевода
                        if (filename == WT_filename_version_l10n) continue;

                        // Сравниваем версии
                        localstring = File.ReadAllText(System.IO.Path.Combine(WT_path, "content", filename)).Trim();
                        // Text that Version cannot parse throws here, and nothing in this method
                        // catches it.
                        localbuffer = new Version(localstring);
                        if (localbuffer > local)
                        {
                            local = localbuffer;
                        }
                    }

                    WT_ver_local_wt = local.ToString();
                }

                // Проверяем наличие файла с версией перевода.
                if (Array.IndexOf(version_filenames, WT_filename_version_l10n) > -1)
                {
                    // Read whether or not the exe was found, so uninstall can be enabled for a
                    // folder without the game exe.
                    WT_ver_local_l10n = File.ReadAllText(System.IO.Path.Combine(WT_path, "content", WT_filename_version_l10n)).Trim();
                }
                
                    // Запись данных о версиях в панель запуска
                    if (WT_ver_local_wt != null)
                    {
                        WT_label_ver_local_wt.Content = WT_ver_local_wt;
                    }
                    else
                    {
                        WT_label_ver_local_wt.Content = "";
                    }
                    if (WT_ver_local_l10n != null)
                    {
                        WT_label_ver_local_l10n.Content = WT_ver_local_l10n;
                    }
                    else
                    {
                        WT_label_ver_local_l10n.Content = "";
                    }
                
            }
            // Runs even when the folder is invalid, so the buttons get disabled for a bad path.
            update_checkavaibility();
        }
        private void initializeWT_remote()
        {
            WT_label_ver_online_l10n.Content = "";

            // A new client is made on each call, so every uninstall adds another request and
            // handler.
            WebClient wc1 = new WebClient();
            Uri uri_ver = new Uri("http://download.example/warthunder/be/wt_version.txt");
            wc1.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wc1_DownloadStringCompleted);
            try
            {
                // Only errors raised while starting the request are caught here; network failures
                // reach the handler through e.Error.
                wc1.DownloadStringAsync(uri_ver);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// On error the online version keeps its previous value and the buttons are not rechecked.
        /// </summary>
        private void wc1_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            WT_ver_online_l10n = e.Result.Trim();
            WT_label_ver_online_l10n.Content = WT_ver_online_l10n;

            update_checkavaibility();
        }

        /// <summary>
        /// Update needs both the game version and the online version. Play needs only the game
        /// version, and uninstall needs only the marker file.
        /// </summary>
        private void update_checkavaibility()
        {
            // Доступность кнопок для игры и локлизации обновляется от наличия файлов игры (кнопка обновления — и от полученной версии перевода)
            if (WT_ver_local_wt == null)
            {
                WT_button_update.IsEnabled = false;
                WT_button_play.IsEnabled = false;
            }
            else
            {
                WT_button_update.IsEnabled = WT_ver_online_l10n != null;
                WT_button_play.IsEnabled = true;
            }
            // Доступность кнопки удаления также проверяется на наличие файла с версией локализации
            if (WT_ver_local_l10n == null)
            {
                WT_button_uninstall.IsEnabled = false;
            }
            else
            {
                WT_button_uninstall.IsEnabled = true;
            }
        }




        /// <summary>
        /// The folder is re-read only when the textbox loses focus, not on each keystroke.
        /// </summary>
        private void WT_textbox_path_LostFocus(object sender, RoutedEventArgs e)
        {
            initializeWT_local();
        }

        private void MainWindow1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing focus makes the path textbox lose focus, so clicking the window background
            // also triggers a re-read of the folder.
            FocusManager.SetFocusedElement(this, null);
        }

        private void WT_button_browsepath_Click(object sender, RoutedEventArgs e)
        {
            var folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();

            // Show the FolderBrowserDialog.
            System.Windows.Forms.DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // On Cancel nothing changes; on OK the chosen folder replaces any typed path.
                WT_path = folderBrowserDialog1.SelectedPath;
                WT_textbox_path.Text = WT_path;
                initializeWT_local();
            }
        }

        private void WT_button_update_Click(object sender, RoutedEventArgs e)
        {
            WT_label_status.Content = "";
            // Returns before the download ends; the outcome is reported later by the download
            // completion handler.
            WT.Update(WT_path, WT_ver_online_l10n);
        }

        private void WT_button_play_Click(object sender, RoutedEventArgs e)
        {
            if (WT_ver_local_l10n != null)
            {
                // Сверяем версии перевода
                Version ver_local_l10n = new Version(WT_ver_local_l10n);
                // With no online version, the local one is used, so both sides are equal and no
                // prompt appears. Example: local 1.2 and online 1.3 ask first, and No cancels the
                // launch.
                Version ver_online_l10n = new Version(WT_ver_online_l10n ?? WT_ver_local_l10n);
                if (ver_local_l10n < ver_online_l10n)
                {
                    MessageBoxResult result = MessageBox.Show(l10n_oldofflinetranslation_text(), l10n_oldtranslation_caption, MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.No) return;
                }
            }
            else
            {
                // Если файл с версией перевода отсутствует, значит устанавливался не через наш лаунчер и нет возможности корректного их сравнения
                MessageBoxResult result = MessageBox.Show(l10n_notranslation_text(), l10n_oldtranslation_caption, MessageBoxButton.YesNo);
                // Only an explicit Yes continues.
                if (result != MessageBoxResult.Yes) return;
            }
            WT_label_status.Content = "";
            // RunGame also ends this process, so nothing after it runs.
            WT.RunGame(WT_path);
        }

        private void WT_button_uninstall_Click(object sender, RoutedEventArgs e)
        {
            WT_label_status.Content = "";
            WT.Uninstall(WT_path);
            initializeWT_local();
            // The remote version is fetched again after the local re-read.
            initializeWT_remote();
        }
    }
}
