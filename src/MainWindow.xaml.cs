/*
 * Clears a per-user application cache folder as soon as the window initializes, then closes the
 * window. If any PresentationHost process is running, it shows an error and deletes nothing.
 * Otherwise it deletes the folder recursively and reports success, or reports the failure and
 * closes early.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.IO;

namespace CleanXBAP
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            // The name is matched without the ".exe" extension.
            Process[] apps = Process.GetProcessesByName("PresentationHost");
            if (apps.Any())
            {
                MessageBox.Show("Please close all web browser instances.", "Cannot Refresh", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // If LOCALAPPDATA is unset, the null concatenates as empty, giving "\Apps\2.0" at
                // the current drive's root.
                string devcache = Environment.GetEnvironmentVariable("LOCALAPPDATA") + @"\Apps\2.0";
                if (Directory.Exists(devcache))
                {
                    try
                    {
                        // Recursive mode is required, because a non-empty folder would otherwise
                        // throw IOException.
                        Directory.Delete(devcache, true);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        // A locked or read-only file stops the delete part-way; report it instead of crashing.
                        MessageBox.Show(ex.Message, "Cannot Refresh", MessageBoxButton.OK, MessageBoxImage.Error);
                        Close();
                        // Returning here skips the success message below.
                        return;
                    }
                }

                // This also shows when the folder did not exist.
                MessageBox.Show("Local cache refreshed!", "Refreshed", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // Every path ends in Close, so the window never stays open.
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
