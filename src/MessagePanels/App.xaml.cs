using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Shell;
using System.Diagnostics;

// https://stackoverflow.com/questions/1423270/how-to-implement-a-jump-list-in-wpf-application
namespace MessagePanels
{
    public partial class App : Application
    {
        Mutex myMutex;
        protected override void OnStartup(StartupEventArgs e)
        {
            bool aIsNewInstance = false;
            // The named mutex is requested as owned; aIsNewInstance is false when another copy
            // already holds it, and the field keeps it referenced while the app runs.
            myMutex = new Mutex(true, "MessagePanels", out aIsNewInstance);
            if (!aIsNewInstance)
            {
                Application.Current.Shutdown();
            }
            // Arguments arrive from the jump tasks built below; any other argument falls through
            // to normal startup.
            if (e.Args.Count() > 0)
            {
                switch (e.Args[0])
                {
                    case "Gmail":
                        Process.Start("http://mail.google.com/mail/#inbox");
                        Shutdown();
                        break;
                    case "New":
                        Process.Start("http://mail.google.com/mail/#compose");
                        Shutdown();
                        break;
                    case "Exit":
                        Process[] processes;
                        // Every process with this name is asked to close its main window, this one
                        // included.
                        processes = Process.GetProcessesByName("Fenrenix");
                        foreach (Process p in processes)
                        {
                            p.CloseMainWindow();
                        }
                        Shutdown();
                        break;
                    default:
                        break;
                }

            }
            // Build the jump list
            JumpList jumpList = new JumpList();

            // Add a New Email JumpTask
            JumpTask jumpTask1 = new JumpTask
            {
                Title = "Gmail",
                Arguments = "Gmail",
                Description = "Open Gmail",
                ApplicationPath = Assembly.GetEntryAssembly().Location,
            };
            // Each task relaunches the entry assembly with its Arguments, which the switch above
            // handles.
            jumpList.JumpItems.Add(jumpTask1);

            JumpTask jumpTask2 = new JumpTask
            {
                Title = "New Mail",
                Arguments = "New",
                Description = "Compose a New Mail",
                ApplicationPath = Assembly.GetEntryAssembly().Location,
            };
            jumpList.JumpItems.Add(jumpTask2);

            JumpTask jumpTask3 = new JumpTask
            {
                Title = "Exit",
                Arguments = "Exit",
                Description = "Exit",
                ApplicationPath = Assembly.GetEntryAssembly().Location,
            };
            jumpList.JumpItems.Add(jumpTask3);
            jumpList.ShowFrequentCategory = false;
            jumpList.ShowRecentCategory = false;

            // Apply jump list
            JumpList.SetJumpList(Application.Current, jumpList);
        }
    }
}
