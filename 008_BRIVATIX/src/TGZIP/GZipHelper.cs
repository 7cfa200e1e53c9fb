/*
 * Converts text and files to and from GZip form. Strings are encoded with the code page in
 * CodeType, gzipped, and carried as Base64, while files are streamed into a new gzip or plain
 * file. CompressFileContent reads a file and passes its text to Compress. Decompress reverses
 * Compress only when both use the same CodeType. Both file methods follow one pattern: when source
 * and target paths are equal, they write to a path with "tmp" appended, then delete the source and
 * rename the result onto it.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;


namespace TGZIP
{
    public class GZipHelper
    {
        /// <summary>
        /// Compress and Decompress pass its numeric value to Encoding.GetEncoding as a code page
        /// number, so changing it between the two calls changes the decoded text.
        /// </summary>
        private CodePage _CodeType = CodePage.UTF8;

        public CodePage CodeType
        {
            get { return _CodeType; }
            set { _CodeType = value; }
        }


        /// <summary>
        /// Returns the Base64 gzip of the file's text, or an empty string when the file is missing
        /// or empty, or when any step throws.
        /// </summary>
        public string CompressFileContent(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return "";
            }
            string s = "";
            try
            {
                // The text is read from a copy at the path plus "tmp", which is overwritten if
                // present and deleted afterwards; the original file is opened only to make the
                // copy.
                string tmp = filePath + "tmp";
                File.Copy(filePath, tmp, true);
                // The file is decoded with Encoding.Default, not CodeType; CodeType applies only
                // when Compress re-encodes the text.
                using (System.IO.StreamReader sr = new StreamReader(tmp,System.Text.Encoding.Default))
                {
                    s = Compress(sr.ReadToEnd());
                }
                File.Delete(tmp);
            }
            catch (System.Exception)
            {
                return "";
            }
            return s;
        }

        public string Compress(string content)
        {
            // Empty input maps to empty output, which matches Decompress, since it also returns an
            // empty string for empty input.
            if (content == "")
            {
                return "";
            }
            byte[] buffer = System.Text.Encoding.GetEncoding((int)this.CodeType).GetBytes(content);
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so ms survives disposal of the GZipStream; disposing at the end of
            // this block writes the final gzip data, so ms is read only after that.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }
            // The stream must be rewound before it is read back, and at this point it holds the
            // complete gzip bytes.
            ms.Position = 0;

            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);
            byte[] toReturn = new byte[compressed.Length];
            Buffer.BlockCopy(compressed, 0, toReturn, 0, compressed.Length);
            // Base64 turns the binary output into a plain string; for example, 3 compressed bytes
            // become 4 characters.
            return Convert.ToBase64String(toReturn);
        }

        public string Decompress(string content)
        {
            if (content == "")
            {
                return "";
            }
            try
            {
                byte[] bytInput = Convert.FromBase64String(content);
                using (MemoryStream stmInput = new MemoryStream())
                {
                    stmInput.Write(bytInput, 0, bytInput.Length);

                    //前面讀到buffer是壓縮過得文字檔，讀成byte[]，此時就可以開始解壓縮所有資料

                    // data receives all of the decompressed bytes, whatever their size.
                    MemoryStream data = new MemoryStream();
                    stmInput.Position = 0;
                    //將buffer放入GZipStream，直接解壓縮，並塞到data
                    using (GZipStream decompressionStream = new GZipStream(stmInput, CompressionMode.Decompress))
                    {
                        // CopyTo reads until the end of the stream, so no part of the payload is
                        // left out.
                        decompressionStream.CopyTo(data);
                    }
                    // Only the bytes read are decoded; Trim removes any NUL at either end of the
                    // text.
                    return System.Text.Encoding.GetEncoding((int)this.CodeType).GetString(data.ToArray()).Trim('\0');
                }
            }
            catch 
            {
                 // Any failure, such as invalid Base64 or bad gzip data, is replaced by a new
                 // Exception with this fixed message, so the caller never sees the original
                 // exception type.
                 throw new Exception("資料已損毀，無法解壓縮");
            }
        }

        public void CompressFile(string sourceFilePath, string targetFilePath, bool killSource)
        {
            if (!File.Exists(sourceFilePath))
            {
                return;
            }
            // Only an exact string match counts as the same file; in that case the compressed data
            // goes to a sibling path ending in "tmp".
            Boolean isSameFile = (sourceFilePath == targetFilePath);
            if (isSameFile)
            {
                targetFilePath = targetFilePath + "tmp";
            }
            FileStream sFile = File.OpenRead(sourceFilePath);
            FileStream dFile = File.Create(targetFilePath);
            try
            {
                // The whole source is read into one buffer sized to the file, using a single Read
                // call, before anything is written.
                byte[] buffer = new byte[sFile.Length];
                sFile.Read(buffer, 0, buffer.Length);
                using (GZipStream zip = new GZipStream(dFile, CompressionMode.Compress))
                {
                    zip.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Both streams are closed even when compression throws; the throw then skips the
                // delete and rename steps below.
                sFile.Close();
                dFile.Close();

            }
            // Replacing in place deletes the original and renames the tmp result onto its path;
            // killSource has no effect in this case.
            if (isSameFile)
            {
                File.Delete(sourceFilePath);
                File.Move(targetFilePath, sourceFilePath);
            }
            else
            {
                if (killSource)
                {
                    File.Delete(sourceFilePath);
                }
            }
        }

        public void DecompressFile(string sourceFilePath, string targetFilePath, bool killSource)
        {
            if (!File.Exists(sourceFilePath))
            {
                return;
            }
            Boolean isSameFile = (sourceFilePath == targetFilePath);
            if (isSameFile)
            {
                targetFilePath = targetFilePath + "tmp";
            }
            FileStream sFile = File.OpenRead(sourceFilePath);
            FileStream dFile = File.Create(targetFilePath);
            // Decompressed data is copied in chunks of up to 8 MiB, so the buffer does not limit
            // the output size.
            byte[] buffer = new byte[8 * 1024 * 1024];
            try
            {
                int src;
                using (GZipStream unzip = new GZipStream(sFile, CompressionMode.Decompress, false))
                {
                    // Read returns 0 only at the end of the gzip data, which ends the loop.
                    while ((src = unzip.Read(buffer, 0, buffer.Length)) > 0)
                    dFile.Write(buffer, 0, src);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sFile.Close();
                dFile.Close();
            }
            // This is the same replacement as in CompressFile: the source is removed and the tmp
            // output takes its name.
            if (isSameFile)
            {
                File.Delete(sourceFilePath);
                File.Move(targetFilePath, sourceFilePath);
            }
            else
            {
                if (killSource)
                {
                    File.Delete(sourceFilePath);
                }
            }

        }
    }
}
