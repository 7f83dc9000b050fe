/*
 * Manages a Windows Task Scheduler entry, named by taskName, that launches the program at user
 * logon, and ends duplicate copies of the running process. Each task method opens its own
 * TaskService, looks the task up by name and disposes the service when it returns. Failures are
 * swallowed, or shown as a stack trace when the caller asks for it. EnableScheduledTask creates
 * the task already enabled if it is missing, while CreateTask registers it disabled.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using ZLinq;

namespace DualQrScreen;

public static class ScheduledTaskHelper
{
    public static string taskName = "TASK_NAME";

    /// <summary>
    /// Program the task launches; both create methods fall back to the current executable when no
    /// file exists at this path. StartupPath is joined with no separator added.
    /// </summary>
    public static string executablePath = Application.StartupPath + "EXECUTABLE_PATH_SUFFIX";

    public static void StopScheduledTask()
    {
        try
        {
            using TaskService taskService = new TaskService();
            Task task = taskService.GetTask(taskName);
            // Stops the task only while it has running instances; a missing task does nothing.
            // Here every error shows its stack trace, with no flag to suppress it.
            if (task != null && task.GetInstances().AsValueEnumerable().Any())
            {
                task.Stop();
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.StackTrace!.ToString());
        }
    }

    public static void DisableScheduledTask(bool showError = false, bool stopNow = false)
    {
        try
        {
            using TaskService taskService = new TaskService();
            Task task = taskService.GetTask(taskName);
            // RegisterChanges is called only when the task was enabled; stopNow still stops
            // running instances of an already disabled task.
            if (task != null && task.Definition.Settings.Enabled)
            {
                task.Definition.Settings.Enabled = false;
                task.RegisterChanges();
            }
            if (stopNow) task?.Stop();
        }
        catch (Exception ex)
        {
            if (showError)
            {
                MessageBox.Show(ex.StackTrace!.ToString());
            }
        }
    }

    public static bool CheckEnableScheduledTask()
    {
        try
        {
            using TaskService taskService = new TaskService();
            Task task = taskService.GetTask(taskName);
            // True only for a task that exists and is enabled; a missing task or any error gives
            // false.
            if (task != null)
            {
                if (!task.Definition.Settings.Enabled)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static void EnableScheduledTask(bool showError = false, bool startNow = false)
    {
        try
        {
            using TaskService taskService = new TaskService();
            Task task = taskService.GetTask(taskName);
            // An existing task is only switched on; a missing one is created already enabled.
            if (task != null)
            {
                if (!task.Definition.Settings.Enabled)
                {
                    task.Definition.Settings.Enabled = true;
                    task.RegisterChanges();
                }
            }
            else
            {
                CreateTaskWithEnable(showError);
            }
            // Looked up again because the task may have just been registered by
            // CreateTaskWithEnable through its own TaskService.
            if (startNow) taskService.GetTask(taskName)?.Run();
        }
        catch (Exception ex)
        {
            if (showError)
            {
                MessageBox.Show(ex.StackTrace!.ToString());
            }
        }
    }

    public static void CreateTaskWithEnable(bool showError = false)
    {
        try
        {
            using TaskService taskService = new TaskService();
            Task task = taskService.GetTask(taskName);
            if (task == null)
            {
                TaskDefinition taskDefinition = taskService.NewTask();
                taskDefinition.RegistrationInfo.Description = "Tarefa para iniciar o programa automaticamente no logon e em qualquer sessão - MÁXIMO PRIVILÉGIO";
                // The highest run level is tried first; if registration is refused with
                // UnauthorizedAccessException, the same definition is registered again at LUA
                // level, and a failure there reaches the outer catch.
                taskDefinition.Principal.RunLevel = TaskRunLevel.Highest;
                taskDefinition.Triggers.Add(new LogonTrigger());
                string programPath = (File.Exists(executablePath) ? executablePath : Application.ExecutablePath);
                string workingDirectory = Path.GetDirectoryName(programPath);
                taskDefinition.Actions.Add(new ExecAction(programPath, null, workingDirectory));
                taskDefinition.Settings.StartWhenAvailable = true;
                taskDefinition.Settings.AllowDemandStart = true;
                taskDefinition.Settings.StopIfGoingOnBatteries = false;
                taskDefinition.Settings.DisallowStartOnRemoteAppSession = false;
                taskDefinition.Settings.DisallowStartIfOnBatteries = false;
                // TimeSpan.Zero removes the run-time limit so the scheduler does not stop the
                // program after a set time; the battery settings keep it from being blocked or
                // stopped on battery power.
                taskDefinition.Settings.ExecutionTimeLimit = TimeSpan.Zero;
                taskDefinition.Settings.Enabled = true;
                try
                {
                    taskService.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
                }
                catch (UnauthorizedAccessException)
                {
                    taskDefinition.Principal.RunLevel = TaskRunLevel.LUA;
                    taskService.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
                }
            }
            else
            {
                // An existing task is only enabled; its trigger, program path and run level stay
                // as they were.
                task.Definition.Settings.Enabled = true;
                task.RegisterChanges();
            }
        }
        catch (Exception ex)
        {
            if (showError)
            {
                MessageBox.Show(ex.StackTrace!.ToString());
            }
        }
    }

    public static void CreateTask(bool showError = false)
    {
        try
        {
            using TaskService taskService = new TaskService();
            Task task = taskService.GetTask(taskName);
            if (task == null)
            {
                TaskDefinition taskDefinition = taskService.NewTask();
                taskDefinition.RegistrationInfo.Description = "Tarefa para iniciar o programa automaticamente no logon e em qualquer sessão - MÁXIMO PRIVILÉGIO";
                taskDefinition.Principal.RunLevel = TaskRunLevel.Highest;
                taskDefinition.Triggers.Add(new LogonTrigger());
                string programPath = (File.Exists(executablePath) ? executablePath : Application.ExecutablePath);
                string workingDirectory = Path.GetDirectoryName(programPath);
                taskDefinition.Actions.Add(new ExecAction(programPath, null, workingDirectory));
                taskDefinition.Settings.StartWhenAvailable = true;
                taskDefinition.Settings.AllowDemandStart = true;
                taskDefinition.Settings.StopIfGoingOnBatteries = false;
                taskDefinition.Settings.DisallowStartOnRemoteAppSession = false;
                taskDefinition.Settings.DisallowStartIfOnBatteries = false;
                taskDefinition.Settings.ExecutionTimeLimit = TimeSpan.Zero;
                // Same definition as CreateTaskWithEnable but registered disabled; an existing
                // task is left untouched, enabled or not.
                taskDefinition.Settings.Enabled = false;
                try
                {
                    taskService.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
                }
                catch (UnauthorizedAccessException)
                {
                    taskDefinition.Principal.RunLevel = TaskRunLevel.LUA;
                    taskService.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
                }
            }
        }
        catch (Exception ex)
        {
            if (showError)
            {
                MessageBox.Show(ex.StackTrace!.ToString());
            }
        }
    }

    public static void CheckProgramIsRunning()
    {
        try
        {
            // Only the first dot-separated part of the name is compared; in either branch every
            // other process with the exact same name is killed and this one is kept.
            string processName = Process.GetCurrentProcess().ProcessName;
            string[] nameParts = processName.Split('.');
            int currentProcessId = Process.GetCurrentProcess().Id;
            if (nameParts[0] == "DualQrScreenNetCoreWindows")
            {
                // One match or none means only this copy is running, so nothing is killed.
                if (Process.GetProcessesByName(processName).Length <= 1)
                {
                    return;
                }
                Process[] processesByName = Process.GetProcessesByName(processName);
                foreach (Process process in processesByName)
                {
                    if (process.Id == currentProcessId)
                    {
                      // Não mate a própria janela principal!
                      continue;
                    }
                    try
                    {
                        // A process that cannot be killed, such as one that has already exited, is
                        // skipped so the rest are still tried.
                        process.Kill();
                    }
                    catch
                    {
                    }                
                }
            }
            else
            {
                // Same check and loop as above, for processes whose name starts differently.
                if (Process.GetProcessesByName(processName).Length <= 1)
                {
                    return;
                }
                Process[] processesByName = Process.GetProcessesByName(processName);
                foreach (Process process in processesByName)
                {
                    if (process.Id == currentProcessId)
                    {
                      // Não mate a própria janela principal!
                      continue;
                    }
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }                
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
