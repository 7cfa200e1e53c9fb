/*
 * Makes sure the native components the quote gateway needs are present. Four runtime DLLs are
 * probed with LoadLibrary, and when a load fails the DLL is fetched as a .gz file from the update
 * server and unpacked into the working directory. The interop assembly is fetched again on every
 * run, while the control DLLs and the OCX are fetched only when missing from the current
 * directory; the OCX is then registered silently with regsvr32. Any exception stops the remaining
 * steps and the result is false.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using System.Threading;
using System.Diagnostics;
using TGZIP;
using System.Net.Mail;

namespace BRIVATIX
{
    public class RegisterGWMktAP
    {
        [DllImport("Kernel32.dll")]
        public static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("Kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
        /// <summary>
        /// Returns true once every step has run; files written by earlier steps stay in place when
        /// a later step throws and false is returned.
        /// </summary>
        internal bool ProcessRegisterGWMktAP()
        {
            IntPtr intPtr = IntPtr.Zero;
            WebClient wb = new WebClient();
            GZipHelper gh = new GZipHelper();
            String ip = "http://downloads.example/Update/";
            try
            {
                try
                {
                    // LoadLibrary is used only as a probe. A handle means the DLL was found on the
                    // normal search path, and it is freed at once; a zero handle becomes a
                    // FileNotFoundException so the local catch downloads the file.
                    intPtr = LoadLibrary("mfc71.dll");
                    if (intPtr != IntPtr.Zero)
                    {
                        FreeLibrary(intPtr);
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch (FileNotFoundException)
                {
                    // File names are relative, so both the archive and the unpacked DLL land in
                    // the process's current directory. DownloadFile blocks until the file is
                    // written, so decompression sees a complete archive.
                    wb.DownloadFile(ip + "mfc71.dll.gz", "mfc71.dll.gz");
                    gh.DecompressFile("mfc71.dll.gz", "mfc71.dll", true);
                }

                try
                {
                    intPtr = LoadLibrary("mfc71u.dll");
                    if (intPtr != IntPtr.Zero)
                    {
                        FreeLibrary(intPtr);
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch (FileNotFoundException)
                {
                    wb.DownloadFile(ip + "/mfc71u.dll.gz", "mfc71u.dll.gz");
                    gh.DecompressFile("mfc71u.dll.gz", "mfc71u.dll", true);
                }

                try
                {
                    intPtr = LoadLibrary("msvcp71.dll");
                    if (intPtr != IntPtr.Zero)
                    {
                        FreeLibrary(intPtr);
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch (FileNotFoundException)
                {
                    wb.DownloadFile(ip + "/msvcp71.dll.gz", "msvcp71.dll.gz");
                    gh.DecompressFile("msvcp71.dll.gz", "msvcp71.dll", true);
                }

                try
                {
                    intPtr = LoadLibrary("msvcr71.dll");
                    if (intPtr != IntPtr.Zero)
                    {
                        FreeLibrary(intPtr);
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                catch (FileNotFoundException)
                {
                    wb.DownloadFile(ip + "/msvcr71.dll.gz", "msvcr71.dll.gz");
                    gh.DecompressFile("msvcr71.dll.gz", "msvcr71.dll", true);
                }
                // 更新OrdAPIV2的DLL
                wb.DownloadFile(ip + "/Interop.CynoLin_0506.dll.gz", "Interop.CynoLin_0506.dll.gz");
                // Unlike the other files, this one is downloaded on every run, and it is written
                // under a name that differs from the archive's.
                gh.DecompressFile("Interop.CynoLin_0506.dll.gz", "Interop.DallaTor.dll", true);

                // These checks look only in the current directory, while the LoadLibrary probes
                // above also accept DLLs found elsewhere on the search path.
                if (!File.Exists(Environment.CurrentDirectory + @"\AxCynoLin.dll"))
                {
                    wb.DownloadFile(ip + "/AxCynoLin_0506.dll.gz", "AxCynoLin_0506.dll.gz");
                    gh.DecompressFile("AxCynoLin_0506.dll.gz", "AxCynoLin.dll", true);
                }

                if (!File.Exists(Environment.CurrentDirectory + @"\CynoLin.dll"))
                {
                    wb.DownloadFile(ip + "/CynoLin_0506.dll.gz", "CynoLin_0506.dll.gz");
                    gh.DecompressFile("CynoLin_0506.dll.gz", "CynoLin.dll", true);
                }

                if (!File.Exists(Environment.CurrentDirectory + @"\MelvoTra_v2.1.2.0.ocx"))
                {
                    // The same archive is fetched twice and unpacked under two names. Only the
                    // copy named MelvoTra.ocx is passed to regsvr32, with /s to suppress its
                    // dialogs.
                    wb.DownloadFile(ip + "/MelvoTra_v2.1.2.0_0506.ocx.gz", "MelvoTra_v2.1.2.0_0506.ocx.gz");
                    gh.DecompressFile("MelvoTra_v2.1.2.0_0506.ocx.gz", "MelvoTra.ocx", true);
                    wb.DownloadFile(ip + "/MelvoTra_v2.1.2.0_0506.ocx.gz", "MelvoTra_v2.1.2.0_0506.ocx.gz");
                    gh.DecompressFile("MelvoTra_v2.1.2.0_0506.ocx.gz", "MelvoTra_v2.1.2.0.ocx", true);
                    // Process.Start returns without waiting for regsvr32 to finish.
                    Process.Start("regsvr32.exe", " /s \"" + Environment.CurrentDirectory + @"\MelvoTra.ocx" + "\"");
                }

                // Wait for 1 sec.
                Thread.Sleep(1000);

                return true;
            }
            catch (Exception)
            {
                // Any failure, network or file, reaches the caller only as false.
                return false;
            }

        }

    }
}
