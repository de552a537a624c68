/*
 * Hooks the installer's after-install and after-uninstall events to a registry key under
 * HKEY_CLASSES_ROOT that holds a folder path. After install, the batch file in that folder is
 * started; after uninstall, the folder is deleted recursively. Either handler does nothing when
 * the key is absent.
 */
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
namespace InstallComponent
{
    [System.ComponentModel.RunInstaller(true)]
    public class MyInstaller : System.Configuration.Install.Installer
    {
        System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region 组件设计器生成的代码
       
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();           
        }
        #endregion
        public MyInstaller()
        {
            // 该调用是设计器必需的。
            InitializeComponent();
            // 此处添加任何初始化代码。
            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(after);
            this.AfterUninstall += new System.Configuration.Install.InstallEventHandler(afterun);
        }
        protected void after(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey("StudyPrirerex", true);
            if (key != null)
            {
                string path = key.GetValue("Path").ToString();
                key.Close();
                // Plain concatenation adds no separator, so the stored Path must end with one,
                // e.g. "C:\App\" gives "C:\App\控件注册.bat".
                path = path + "控件注册.bat";
                 // Process.Start does not wait, so the install step can finish while the batch
                 // file still runs.
                 Process.Start(path);
            }
        }
        protected void afterun(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey("StudyPrirerex", true);
            if (key != null)
            {
                string path = key.GetValue("Path").ToString();
                key.Close();
                DeleteFolder(path);
            }
        }
        /// <summary>
        /// Does nothing when the folder does not exist; otherwise files go first, then subfolders
        /// by recursion, then the folder itself.
        /// </summary>
        protected void DeleteFolder(string dir)
        {
            if (Directory.Exists(dir))
            {
                string[] fd = Directory.GetFileSystemEntries(dir);

                foreach (string f in fd)
                {
                    if (File.Exists(f))
                    {
                        try
                        {
                            // A failed delete is swallowed, so one locked file does not stop the
                            // rest.
                            File.Delete(f);//直接删除其中的文件          
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        // Any entry that is not an existing file is treated as a subfolder.
                        DeleteFolder(f);//递归删除子文件夹            
                    }
                }
                try
                {
                    Directory.Delete(dir, true);//最后删除文件夹本身
                }
                catch
                {
                }
            }
        }
    }
}
