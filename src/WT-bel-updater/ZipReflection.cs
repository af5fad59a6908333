/*
 * Zips and unzips files by calling the DotNetZip library through reflection, after loading it from
 * a resource embedded in this program. Neither public method throws: each one returns false and
 * stores the failure text in ErrorMessage, which is cleared at the start of every call.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZIPPER
{
    public static class ZipReflection
    {
        /// <summary>
        /// Static, so it holds only the outcome of the most recent call from any caller.
        /// </summary>
        public static string ErrorMessage { get; set; }

        public static bool CreateZipFile(string zipFileName, string dataFileName)
        {
            try
            {
                ErrorMessage = string.Empty;

                Type zipFileType;
                LoadZipAssembly(out zipFileType);
                object zipFile = Activator.CreateInstance(zipFileType);

                object[] args = new object[] { dataFileName, string.Empty };
                // The empty second argument puts the file at the root of the archive instead of
                // under its original directory path.
                zipFileType.InvokeMember("AddFile", BindingFlags.InvokeMethod, null, zipFile, args);

                args = new object[] { zipFileName };
                zipFileType.InvokeMember("Save", BindingFlags.InvokeMethod, null, zipFile, args);

                zipFileType.InvokeMember("Dispose", BindingFlags.InvokeMethod, null, zipFile, null);
                return true;
            }
            catch (Exception err)
            {
                SetError(err);
                return false;
            }
        }

        public static bool UnzipFile(string zipFileName, string unzipFileLocation)
        {
            try
            {
                ErrorMessage = string.Empty;

                Type zipFileType;
                Assembly zipAssembly = LoadZipAssembly(out zipFileType);
                object zipFile = Activator.CreateInstance(zipFileType);

                Type actionType = zipAssembly.GetType("Ionic.Zip.ExtractExistingFileAction");
                FieldInfo overwriteField = actionType.GetField("OverwriteSilently");
                object overwrite = overwriteField.GetValue(actionType);

                object[] args = new object[] { zipFileName };
                // Read returns a new archive object opened from the file, and that object replaces
                // the instance created above.
                zipFile = zipFileType.InvokeMember("Read", BindingFlags.InvokeMethod, null, zipFile, args);

                args = new object[] { unzipFileLocation, overwrite };
                // OverwriteSilently makes extraction replace files that already exist in the
                // target folder without asking.
                zipFileType.InvokeMember("ExtractAll", BindingFlags.InvokeMethod, null, zipFile, args);

                zipFileType.InvokeMember("Dispose", BindingFlags.InvokeMethod, null, zipFile, null);
                return true;
            }
            catch (Exception err)
            {
                SetError(err);
                return false;
            }
        }

        // Загружаем встроенную в ресурсы библиотеку DotNetZip
        private static Assembly LoadZipAssembly(out Type zipFileType)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            string libraryName = "Ionic.Zip.Reduced.dll";
            // Example: an assembly named A-B looks for the resource A_B.Ionic.Zip.Reduced.dll.
            string resourceName = assemblyName + "." + libraryName;
            resourceName = resourceName.Replace('-', '_');

            // A missing resource gives a null stream; the resulting exception is caught by the
            // calling method and reported through ErrorMessage.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, Convert.ToInt32(stream.Length));
            stream.Close();

            // The library is loaded from bytes again on every zip or unzip call.
            Assembly zipAssembly = AppDomain.CurrentDomain.Load(data);
            zipFileType = zipAssembly.GetType("Ionic.Zip.ZipFile");
            return zipAssembly;
        }

        private static void SetError(Exception err)
        {
            ErrorMessage = err.Message;
            if (err.InnerException != null)
            {
                // Appends only the first inner exception's message, on its own line.
                ErrorMessage = ErrorMessage + Environment.NewLine + err.InnerException.Message;
            }
        }
    }
}
