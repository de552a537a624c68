/*
 * Runs Mono's installutil.exe as a child process on the built InstallComponent.dll and checks what
 * the installer does with the Path value under the StudyPrirerex key. Each test gets a fresh
 * temporary folder, and the key is deleted before and after, so it exists only when a test calls
 * setKey to point Path at that folder. With the key, install starts 控件注册.bat from the folder and
 * uninstall deletes the folder; without it, files stay.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace Components.Tests.InstallComponent
{
    /// <summary>
    /// 由宿主 Mono installutil.exe 安装、卸载编译好的 InstallComponent.dll（它依次调用 OnBeforeInstall、
    /// OnAfterInstall……；Mono 的 Installer.Install 本身不触发事件）。注册表键写入 Mono 的注册表（普通文件）。
    /// </summary>
    public class MyInstallerTests : IDisposable
    {
        private const string m_keyName = "StudyPrirerex";
        private readonly string m_dir;

        public MyInstallerTests()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(m_keyName, false);
            // The trailing separator is needed because file names are later appended to m_dir by
            // plain string concatenation.
            m_dir = Path.Combine(Path.GetTempPath(), "StudyPrirerex_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Registry.ClassesRoot.DeleteSubKeyTree(m_keyName, false);
            if (Directory.Exists(m_dir))
            {
                Directory.Delete(m_dir, true);
            }
        }

        private void setKey()
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(m_keyName))
            {
                key.SetValue("Path", m_dir);
            }
        }

        private static void installUtil(string option)
        {
            // Mono 的 installutil.exe 与 mscorlib.dll 在同一目录
            string installutil = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "installutil.exe");
            // installutil 把以 / 开头的参数当作选项，所以在输出目录里以相对名称传入程序集
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + installutil + "\" " + option + " InstallComponent.dll");
            info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A non-zero exit fails the test, with the command line and installutil's output
                // as the message.
                Assert.True(process.ExitCode == 0, info.Arguments + "\n" + output);
            }
        }

        [Fact]
        public void Install_StartsTheRegistrationScriptInPath()
        {
            setKey();
            string mark = m_dir + "mark";
            string script = m_dir + "控件注册.bat";
            // Despite its .bat name this is a shell script; it only writes the mark file, so the
            // mark appearing proves the installer started it.
            File.WriteAllText(script, "#!/bin/sh\necho done > '" + mark + "'\n");
            Process.Start("chmod", "+x '" + script + "'").WaitForExit();

            installUtil("");

            // Polls for up to about ten seconds (100 × 100 ms), since the script can still be
            // running after installutil has exited.
            for (int i = 0; i < 100 && !File.Exists(mark); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(mark));
        }

        [Fact]
        public void Uninstall_DeletesTheFolderWithFilesAndNestedFolders()
        {
            setKey();
            Directory.CreateDirectory(Path.Combine(m_dir, "a", "b"));
            File.WriteAllText(Path.Combine(m_dir, "x.txt"), "x");
            File.WriteAllText(Path.Combine(m_dir, "a", "b", "y.txt"), "y");

            installUtil("/u");

            Assert.False(Directory.Exists(m_dir));
        }

        [Fact]
        public void WithoutTheKey_InstallAndUninstallTouchNothing()
        {
            File.WriteAllText(m_dir + "x.txt", "x");

            installUtil("");
            installUtil("/u");

            Assert.True(File.Exists(m_dir + "x.txt"));
        }
    }
}
