/*
 * Packs a set of files into one gzip-compressed archive and unpacks it again, and also offers
 * single-file gzip helpers. Compress writes each file into a temp file as a text header line, then
 * the raw bytes, then a byte 10, and gzips that temp file into the archive; counts, sizes and
 * per-file details are gathered in a GZipResult. Decompress gunzips the archive into a temp file
 * beside it and reads header lines with ReadLine, parsing each with GZipFileInfo.ParseFileInfo. It
 * then copies the next Length bytes out with WriteFile, or skips past them. The archive paths
 * mostly catch errors and set result.Errors, while the single-file gzip methods rethrow.
 * Separators and suffixes come from GetString by numeric id.
 */
using System;
using System.IO;
using System.Text;
using System.IO.Compression;
using System.Collections;

/// <summary>
/// Summary description for ZipHelper
/// </summary>
/// 

namespace TALVITOR.Utility
{
    /// <summary>
    /// Every member is static, and each call keeps its state in locals and in the GZipResult it
    /// fills and returns.
    /// </summary>
    public class ZipHelper
    {
        #region Compress Methods
        /// <summary>
        /// Compress a folder into a single file
        /// </summary>
        /// <param name="lpSourceFolder">Folder to zip</param>
        /// <param name="lpDestFolder">Location of zip</param>
        /// <param name="zipFileName">name of zip file</param>
        public static GZipResult Compress(string lpSourceFolder, string lpDestFolder, string zipFileName) {
            // Uses the search pattern from GetString(10632), searches all subdirectories and
            // deletes the temp file afterwards.
            return Compress(lpSourceFolder, GetString(10632), SearchOption.AllDirectories, lpDestFolder, zipFileName, true);
        }

        /// <summary>
        /// Compress a folder into a single file
        /// </summary>
        /// <param name="lpSourceFolder">Folder to zip</param>
        /// <param name="searchPattern">Search pattern e.g *.txt</param>
        /// <param name="lpDestFolder">Location of zip</param>
        /// <param name="zipFileName">name of zip file</param>
        public static GZipResult Compress(string lpSourceFolder, string searchPattern, SearchOption searchOption, string lpDestFolder, string zipFileName, bool deleteTempFile) {
            DirectoryInfo di = new DirectoryInfo(lpSourceFolder);
            // With AllDirectories the array includes files from nested folders, whose paths
            // CreateTempFile later makes relative by removing the source folder text.
            FileInfo[] files = di.GetFiles(searchPattern, searchOption);
            return Compress(files, lpSourceFolder, lpDestFolder, zipFileName, deleteTempFile);
        }


        /// <summary>
        /// Compress a folder into a single file
        /// </summary>
        /// <param name="files">array of files to zip</param>
        /// <param name="lpBaseFolder">string representing the base folder, used to create relative paths</param>
        /// <param name="lpDestFolder">Location of zip</param>
        /// <param name="zipFileName">name of zip file</param>
        public static GZipResult Compress(FileInfo[] files, string lpBaseFolder, string lpDestFolder, string zipFileName) {
            // Same as the full overload with deleteTempFile set to true.
            return Compress(files, lpBaseFolder, lpDestFolder, zipFileName, true);
        }

        /// <summary>
        /// Compress a folder into a single file
        /// </summary>
        /// <param name="files">array of files to zip</param>
        /// <param name="lpBaseFolder">string representing the base folder, used to create relative paths</param>
        /// <param name="lpDestFolder">Location of zip</param>
        /// <param name="zipFileName">name of zip file</param>
        public static GZipResult Compress(FileInfo[] files, string lpBaseFolder, string lpDestFolder, string zipFileName, bool deleteTempFile) {
            string tempFile = null;
            string zipFile = null;
            GZipResult result = new GZipResult();

            try {
                // The GetString(6794) suffix is appended only when missing, so the concatenations
                // below always join the folder and the file name through it.
                if (!lpDestFolder.EndsWith(GetString(6794))) {
                    lpDestFolder += GetString(6794);
                }

                // The temp file sits in the destination folder and is named after the archive plus
                // the GetString(18672) suffix.
                tempFile = lpDestFolder + zipFileName + GetString(18672);
                result.TempFile = tempFile;

                zipFile = lpDestFolder + zipFileName;
                result.ZipFile = zipFile;

                // With a null or empty array nothing is written, and the result comes back with
                // only ZipFile and TempFile set.
                if (files != null && files.Length > 0) {
                    CreateTempFile(files, lpBaseFolder, tempFile, result);
                    // The archive is created only if at least one file reached the temp file; if
                    // every file failed, no archive exists, though the temp file is still deleted
                    // when requested.
                    if (result.FileCount > 0) {
                        CreateZipFile(tempFile, zipFile, result);
                    }
                    // The delete runs even when CreateZipFile recorded errors.
                    if (deleteTempFile) {
                        File.Delete(tempFile);
                        result.TempFileDeleted = true;
                    }
                }
            } catch {
                // Any exception here, such as a null lpDestFolder or a failing delete, is reported
                // through Errors instead of being thrown, and TempFileDeleted then stays false.
                result.Errors = true;
            }

            return result;
        }

        /// <summary>
        /// Gzips the whole temp file into the archive with a single write; the object parameters
        /// are cast back to string and GZipResult.
        /// </summary>
        private static void CreateZipFile(object lpSourceFile, object lpZipFile, object result) {
            FileStream fsZipFile = null;
            FileStream fsSourceFile = null;
            GZipStream zipStream = null;

            try {
                fsZipFile = new FileStream((string)lpZipFile, FileMode.Create, FileAccess.Write, FileShare.None);
                // leaveOpen is true so fsZipFile stays usable; the finally block closes zipStream
                // first so its remaining output and gzip trailer reach fsZipFile before that
                // stream closes.
                zipStream = new GZipStream(fsZipFile, CompressionMode.Compress, true);
                fsSourceFile = new FileStream((string)lpSourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);

                // The entire temp file is held in memory at once, so memory use equals the temp
                // file size.
                byte[] buf = new byte[fsSourceFile.Length];
                fsSourceFile.Read(buf, 0, buf.Length);
                fsSourceFile.Close();
                fsSourceFile = null;

                // The percentage relies on TempFileSize set by CreateTempFile, so CreateTempFile
                // must have run on the same result first.
                zipStream.Write(buf, 0, buf.Length);
                ((GZipResult)result).ZipFileSize = fsZipFile.Length;
                ((GZipResult)result).CompressionPercent = GetCompressionPercent(((GZipResult)result).TempFileSize, ((GZipResult)result).ZipFileSize);
            } catch {
                ((GZipResult)result).Errors = true;
            } finally {
                if (zipStream != null) {
                    zipStream.Close();
                    zipStream = null;
                }
                if (fsZipFile != null) {
                    fsZipFile.Close();
                    fsZipFile = null;
                }

                if (fsSourceFile != null) {
                    fsSourceFile.Close();
                    fsSourceFile = null;
                }
            }
        }

        /// <summary>
        /// Writes one record per file: a header joining the index, relative path, UTC modified date
        /// and byte length with GetString(7922) and ending with GetString(7768), then the file
        /// bytes, then byte 10. Decompress depends on that Length to find where the data ends.
        /// </summary>
        private static void CreateTempFile(object files, object lpBaseFolder, object lpTempFile, object result) {
            int fileCount = 0;
            FileStream fs = null;

            // Files is sized for every input. fileCount only advances on success, so a later file
            // reuses a failed file's slot, and any unused slots end up null at the tail.
            if (files != null && ((Array)files).Length > 0) {
                try {
                    ((GZipResult)result).Files = new GZipFileInfo[((Array)files).Length];

                    // FileMode.Create overwrites any temp file left from an earlier run.
                    fs = new FileStream((string)lpTempFile, FileMode.Create, FileAccess.Write, FileShare.None);
                    foreach (FileInfo srcFileName in (FileInfo[])files) {
                        FileStream fsFile = null;

                        try {
                            byte[] file;
                            byte[] header;
                            string fileInfo;
                            GZipFileInfo info = new GZipFileInfo();
                            info.Index = fileCount;

                            string localPath = srcFileName.FullName;
                            info.LocalPath = localPath;

                            // Every occurrence of lpBaseFolder is removed, not just a prefix. For
                            // example, base C:\data and file C:\data\x.txt leave \x.txt before the
                            // GetString(6794) to GetString(7750) replacement runs.
                            string relativePath = ((localPath).Replace((string)lpBaseFolder, String.Empty));
                            relativePath = ((relativePath).Replace(GetString(6794), GetString(7750)));
                            info.RelativePath = relativePath;

                            fsFile = new FileStream(localPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                            file = new byte[fsFile.Length];
                            fsFile.Read(file, 0, file.Length);
                            fsFile.Close();
                            fsFile = null;

                            // The header stores the UTC time as text in the current culture's
                            // default format, while info.ModifiedDate keeps the DateTime value.
                            string modifiedDateStr = srcFileName.LastWriteTimeUtc.ToString();

                            info.ModifiedDate = srcFileName.LastWriteTimeUtc;
                            info.Length = file.Length;

                            // The index written here is the position among successfully added
                            // files, matching info.Index.
                            fileInfo = fileCount + GetString(7922) + relativePath + GetString(7922) + modifiedDateStr + GetString(7922) + file.Length.ToString() + GetString(7768);
                            header = Encoding.Default.GetBytes(fileInfo);

                            fs.Write(header, 0, header.Length);
                            fs.Write(file, 0, file.Length);
                            // On extraction, after exactly Length bytes are consumed, this byte 10
                            // reads back as an empty line, and the loop in Decompress skips it.
                            fs.WriteByte(10);

                            info.AddedToTempFile = true;

                            ((GZipResult)result).Files[fileCount] = info;
                            fileCount++;
                        } catch {
                            ((GZipResult)result).Errors = true;
                        } finally {
                            if (fsFile != null) {
                                fsFile.Close();
                                fsFile = null;
                            }
                        }

                        // TempFileSize is refreshed after each file, so it reflects the bytes
                        // written so far even if a later file fails.
                        if (fs != null) {
                            ((GZipResult)result).TempFileSize = fs.Length;
                        }
                    }
                } catch {
                    ((GZipResult)result).Errors = true;
                } finally {
                    if (fs != null) {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            ((GZipResult)result).FileCount = fileCount;
        }
        #endregion

        #region Decompress Methods
        /// <summary>
        /// Uncompress files into the supplied destination folder
        /// </summary>
        /// <param name="lpSourceFolder">Source folder</param>
        /// <param name="lpDestFolder">Destination folder</param>
        /// <param name="zipFileName">zip file name (no path)</param>
        public static GZipResult Decompress(string lpSourceFolder, string lpDestFolder, string zipFileName) {
            // Defaults: delete the temp file, write the files, add no extension, restore every
            // entry and use a 4096-byte buffer.
            return Decompress(lpSourceFolder, lpDestFolder, zipFileName, true, true, null, null, 4096);
        }

        /// <summary>
        /// Uncompress files into the supplied destination folder
        /// </summary>
        /// <param name="lpSourceFolder">Source folder</param>
        /// <param name="lpDestFolder">Destination folder</param>
        /// <param name="zipFileName">zip file name (no path)</param>
        /// <param name="writeFiles">Write the files? or just store for later retrieval</param>
        /// <param name="addExtension">Additional extension to add on to restored files</param>
        public static GZipResult Decompress(string lpSourceFolder, string lpDestFolder, string zipFileName, bool writeFiles, string addExtension) {
            // Deletes the temp file and restores every entry, passing only the write flag and
            // extension through.
            return Decompress(lpSourceFolder, lpDestFolder, zipFileName, true, writeFiles, addExtension, null, 4096);
        }

        /// <summary>
        /// Uncompress files into the supplied destination folder
        /// </summary>
        /// <param name="lpSrcFolder">Source folder</param>
        /// <param name="lpDestFolder">Destination folder</param>
        /// <param name="zipFileName">zip file name (no path)</param>
        /// <param name="deleteTempFile">Remove temp file after decompression</param>
        /// <param name="writeFiles">Write the files? or just store for later retrieval</param>
        /// <param name="addExtension">Additional extension to add on to restored files</param>
        /// <param name="htFiles">Hashtable containing a list of files to restore</param>
        /// <param name="bufferSize">buffer size in bytes for restoring files</param>
        public static GZipResult Decompress(string lpSrcFolder, string lpDestFolder, string zipFileName
                                            , bool deleteTempFile, bool writeFiles, string addExtension, Hashtable htFiles, int bufferSize) {
            GZipResult result;
            ArrayList fileInfoArray;

            try {
                result = new GZipResult();

                // Only the destination is normalised; lpSrcFolder is concatenated as given, so it
                // must already end with whatever separator the caller needs.
                if (!lpDestFolder.EndsWith(GetString(6794))) {
                    lpDestFolder = lpDestFolder + GetString(6794);
                }

                string zipFile = (lpSrcFolder + zipFileName);
                result.ZipFile = zipFile;

                // Unlike Compress, the temp file is placed beside the archive in the source
                // folder, not in the destination.
                string tempFile = lpSrcFolder + zipFileName + GetString(18672);
                result.TempFile = tempFile;

                fileInfoArray = new ArrayList();

                // A non-empty extension is forced to begin with GetString(10926); for example
                // "bak" becomes GetString(10926) followed by "bak", while a value already starting
                // with it is kept.
                if (string.IsNullOrEmpty(addExtension)) {
                    addExtension = string.Empty;
                } else {
                    if (!addExtension.StartsWith(GetString(10926))) {
                        addExtension = GetString(10926) + addExtension;
                    }
                }

                FileStream fs = null;
                try {
                    // Returns a read stream positioned at the start of the fully decompressed temp
                    // file.
                    fs = UnzipToTempFile(zipFile, tempFile, result);

                    if (fs != null) {
                        // Each pass consumes one record: a header line, then exactly Length data
                        // bytes, written out or skipped, which leaves the position at the
                        // separator byte.
                        while (fs.Position != fs.Length) {
                            string fileData = null;

                            // Empty lines are skipped, which is how the byte 10 after each file's
                            // data is passed over.
                            while (string.IsNullOrEmpty(fileData) && fs.Position != fs.Length) {
                                fileData = ReadLine(fs);
                            }

                            if (!string.IsNullOrEmpty(fileData)) {
                                GZipFileInfo info = new GZipFileInfo();

                                // A line that ParseFileInfo rejects is dropped, and reading
                                // resumes right after it.
                                if (info.ParseFileInfo(fileData)) {
                                    // Zero-length entries are neither listed nor restored, and
                                    // since they carry no data there is nothing to skip.
                                    if (info.Length > 0) {
                                        fileInfoArray.Add(info);

                                        string localPath = lpDestFolder + info.RelativePath;
                                        string localPathFolder = GetFolder(localPath);

                                        info.LocalPath = localPath;

                                        bool bWriteFile = false;
                                        // htFiles keys must match the relative path exactly as
                                        // stored in the header, that is, after the replacement
                                        // done in CreateTempFile.
                                        if (htFiles == null || htFiles.ContainsKey(info.RelativePath)) {
                                            info.RestoreRequested = true;
                                            bWriteFile = writeFiles;
                                        }

                                        // A file is written only if its final path, extension
                                        // included, resolves inside the destination folder. An
                                        // entry whose relative path climbs out, for example
                                        // through .. segments, is skipped like an unrequested one
                                        // and keeps Restored false.
                                        if (bWriteFile && IsInsideFolder(lpDestFolder, localPath + addExtension)) {
                                            if (!Directory.Exists(localPathFolder)) {
                                                Directory.CreateDirectory(localPathFolder);
                                            }

                                            // WriteFile reads exactly the bytes it writes from fs,
                                            // so the stream ends up just past this entry's data.
                                            info.Restored = WriteFile(fs, info.Length, localPath + addExtension, bufferSize);
                                        } else {
                                            // Moves past the data without reading it so the next
                                            // header line is found.
                                            fs.Position = fs.Position + info.Length;
                                        }
                                    }
                                }
                            }
                        }
                    }
                } catch {
                    // Entries gathered before the failure are still returned alongside Errors.
                    result.Errors = true;
                } finally {
                    if (fs != null) {
                        fs.Close();
                        fs = null;
                    }
                }

                // remove temp file
                try {
                    // Runs after the finally above has closed fs; the temp file was opened with
                    // FileShare.None and could not be deleted while that stream was open.
                    if (deleteTempFile) {
                        File.Delete(tempFile);
                        result.TempFileDeleted = true;
                    }
                } catch {
                    result.Errors = true;
                }

                // FileCount counts every parsed entry with a positive length, including those
                // skipped or not restored.
                result.FileCount = fileInfoArray.Count;
                result.Files = new GZipFileInfo[fileInfoArray.Count];
                fileInfoArray.CopyTo(result.Files);
                return result;
            } catch {
                // Only exceptions outside the inner try blocks, such as a null lpDestFolder, reach
                // the caller.
                throw;
            }
        }

        /// <summary>
        /// Reads bytes up to and including byte 10 and decodes them with Encoding.Default, minus
        /// the terminator. For example, bytes 'a','b',10 end with index 3, so 2 bytes decode to
        /// "ab". A line and its terminator must fit in the 4096-byte buffer.
        /// </summary>
        private static string ReadLine(object fs) {
            string line;
            byte[] data = new byte[4096];
            byte currentByte;
            int index;
            byte endOfLine = 10;

            index = 0;
            currentByte = 0;
            while (currentByte != endOfLine) {
                currentByte = (byte)((Stream)fs).ReadByte();
                data[index] = currentByte;
                index = index + 1;
            }

            line = Encoding.Default.GetString(data, 0, index - 1);

            return line;
        }

        /// <summary>
        /// Copies fileLength bytes from the current position of fs into a new file, bufferSize
        /// bytes at a time.
        /// </summary>
        private static bool WriteFile(object fs, int fileLength, object lpFile, int bufferSize) {
            FileStream file = null;
            int remainingBytes;

            // For example, fileLength 1000 with bufferSize 4096 becomes one 1000-byte read, while
            // 10000 gives reads of 4096, 4096 and 1808. A bufferSize of 0 also falls back to
            // fileLength.
            if (bufferSize == 0 || fileLength < bufferSize) {
                bufferSize = fileLength;
            }
            try {
                byte[] buffer = new byte[bufferSize];

                file = new FileStream((string)lpFile, FileMode.Create, FileAccess.Write, FileShare.None);

                remainingBytes = fileLength;

                while (remainingBytes > 0) {
                    int bytesRead;
                    int thisRead;

                    if (remainingBytes > bufferSize) {
                        thisRead = bufferSize;
                    } else {
                        thisRead = remainingBytes;
                    }

                    bytesRead = ((Stream)fs).Read(buffer, 0, thisRead);

                    remainingBytes -= bytesRead;

                    // A zero-byte read means fs ended early; the loop stops and the method still
                    // returns true.
                    if (bytesRead == 0) {
                        break;
                    }

                    file.Write(buffer, 0, bytesRead);
                    file.Flush();
                }

                file.Flush();
                file.Close();
                file = null;

                return true;
            } catch {
                // Decompress stores this false as info.Restored.
                return false;
            } finally {
                if (file != null) {
                    file.Flush();
                    file.Close();
                    file = null;
                }
            }
        }

        /// <summary>
        /// Compares normalised absolute paths without regard to case. The trailing separator added
        /// to the folder stops C:\out from accepting C:\outside\x.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path) {
            try {
                string fullFolder = Path.GetFullPath(folder);
                if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                    fullFolder += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            } catch {
                // Any path that GetFullPath rejects is treated as outside the folder.
                return false;
            }
        }

        /// <summary>
        /// Returns the text up to and including the last GetString(6794); if there is none, the
        /// path comes back unchanged.
        /// </summary>
        private static string GetFolder(object lpFilePath) {
            string localPathFolder;
            int lastIndex;

            localPathFolder = (string)lpFilePath;
            lastIndex = localPathFolder.LastIndexOf(GetString(6794));

            if (lastIndex != -1) {
                localPathFolder = localPathFolder.Substring(0, lastIndex + 1);
            }

            return localPathFolder;
        }

        /// <summary>
        /// Gunzips the archive into the temp file in 4096-byte chunks, then reopens it for reading.
        /// A decompression error sets Errors but the temp file is still opened, while a failure to
        /// open it throws into Decompress's inner catch.
        /// </summary>
        private static FileStream UnzipToTempFile(object lpZipFile, object lpTempFile, object result) {
            const int bufferSize = 4096;

            FileStream fsInputFile = null;
            GZipStream zipStream = null;
            FileStream fsOutputFile = null;
            try {
                fsInputFile = new FileStream((string)lpZipFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                ((GZipResult)result).ZipFileSize = fsInputFile.Length;

                fsOutputFile = new FileStream((string)lpTempFile, FileMode.Create, FileAccess.Write, FileShare.None);
                // leaveOpen is true, and the finally block closes the gzip stream before the input
                // file.
                zipStream = new GZipStream(fsInputFile, CompressionMode.Decompress, true);

                byte[] bufferData = new byte[bufferSize];
                int lenRead;
                do {
                    lenRead = zipStream.Read(bufferData, 0, bufferSize);
                    if (lenRead != 0) {
                        fsOutputFile.Write(bufferData, 0, lenRead);
                    }
                } while (lenRead != 0);
            } catch {
                ((GZipResult)result).Errors = true;
            } finally {
                if (zipStream != null) {
                    zipStream.Close();
                    zipStream = null;
                }
                if (fsOutputFile != null) {
                    fsOutputFile.Close();
                    fsOutputFile = null;
                }
                if (fsInputFile != null) {
                    fsInputFile.Close();
                    fsInputFile = null;
                }
            }

            // The caller owns this stream and must close it before deleting the temp file, because
            // it is opened with FileShare.None.
            FileStream fs = new FileStream((string)lpTempFile, FileMode.Open, FileAccess.Read, FileShare.None);
            if (fs != null) {
                ((GZipResult)result).TempFileSize = fs.Length;
            }

            return fs;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Percentage by which the zip file is smaller than the temp file
        /// </summary>
        /// <param name="tempLen">Length of the temp file</param>
        /// <param name="zipLen">Length of the zip file</param>
        private static int GetCompressionPercent(long tempLen, long zipLen) {
            // For example, temp 1000 and zip 250 give (1000 - 250) / 1000 = 0.75, so the method
            // returns 75; the cast truncates any fraction.
            double tempVal = tempLen;
            double zipVal = zipLen;
            double percComp = (tempVal - zipVal) / tempVal;
            double i = percComp * 100;
            return (int)i;
        }

        /// <summary>
        /// The record format, path separators, search pattern and temp suffix used above all depend
        /// on what these ids return.
        /// </summary>
        internal static string GetString(int id) {
            return (string)PRyNfW6mjuaTGj2S0j.x2e4SAFyXo7xT4t2H1.x18ZyIKtY(id);
        }
        #endregion

        #region gzip Methods
        /// <summary>
        /// Compresses a single file using gzip
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        public static void GZipCompressFile(string sourceFile, string destinationFile) {

            // Throws before opening any stream when the source is missing.
            if (!File.Exists(sourceFile)) {
                throw new FileNotFoundException();
            }

            FileStream sourceHandle = null;
            FileStream destinationHandle = null;
            GZipStream compressedzipStream = null;
            byte[] buffer = null;
            try {
                //open the file to be compressed
                sourceHandle = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The whole source file is read into memory in one buffer.
                buffer = new byte[sourceHandle.Length];

                //read the file in
                int checkCounter = sourceHandle.Read(buffer, 0, buffer.Length);
                // A short read is turned into an ApplicationException instead of compressing
                // partial data.
                if (checkCounter != buffer.Length) {
                    throw new ApplicationException();
                }

                // Create the compressed file and write the data to it
                destinationHandle = new FileStream(destinationFile, FileMode.Create, FileAccess.Write);
                // leaveOpen is true; the finally block closes the source, then the gzip stream so
                // it writes its trailer, then the destination.
                compressedzipStream = new GZipStream(destinationHandle, CompressionMode.Compress, true);
                compressedzipStream.Write(buffer, 0, buffer.Length);
            } catch {
                throw;
            } finally {
                if (sourceHandle != null) {
                    sourceHandle.Close();
                }

                if (compressedzipStream != null) {
                    compressedzipStream.Close();
                }

                if (destinationHandle != null) {
                    destinationHandle.Close();
                }
            }
        }

        /// <summary>
        /// Decompresses a file compressed with gzip annd writes to disk
        /// </summary>
        /// <param name="sourceFile">The file to open</param>
        /// <param name="destinationFile">The resulting destination file</param>
        public static void GZipDecompressFile(string sourceFile, string destinationFile) {
            FileStream sourceHandle = null;
            FileStream destinationHandle = null;
            GZipStream sourceStream = null;

            // Throws before any stream is opened when the source is missing.
            if (!File.Exists(sourceFile)) {
                throw new FileNotFoundException();
            }
            byte[] finalLengthBuffer = null;
            try {
                sourceHandle = new FileStream(sourceFile, FileMode.Open);
                sourceStream = new GZipStream(sourceHandle, CompressionMode.Decompress, true);

                finalLengthBuffer = new byte[4];
                // The last four bytes of a gzip file hold the uncompressed size modulo 2^32. Here
                // they are read to size the output buffer at that value plus 100 bytes.
                int position = (int)sourceHandle.Length - 4;
                sourceHandle.Position = position;
                sourceHandle.Read(finalLengthBuffer, 0, 4);
                // Rewinds to 0 so the GZipStream, which has not read yet, starts at the gzip
                // header.
                sourceHandle.Position = 0;

                int finalLength = BitConverter.ToInt32(finalLengthBuffer, 0);
                byte[] buffer = new byte[finalLength + 100];

                int offset = 0;
                int totalBytesRead = 0;

                while (true) {
                    // Read the chunk of gzip to the byte array.
                    int bytesRead = sourceStream.Read(buffer, offset, 100);
                    if (bytesRead == 0) {
                        break;
                    }

                    offset += bytesRead;
                    totalBytesRead += bytesRead;
                }

                destinationHandle = new FileStream(destinationFile, FileMode.Create);
                // Only the bytes actually decoded are written, not the whole buffer.
                destinationHandle.Write(buffer, 0, totalBytesRead);
                destinationHandle.Flush();
            } catch {
                throw;
            } finally {
                // Closing the source first is possible because the gzip stream was created with
                // leaveOpen true.
                if (sourceHandle != null) {
                    sourceHandle.Close();
                }
                if (sourceStream != null) {
                    sourceStream.Close();
                }
                if (destinationHandle != null) {
                    destinationHandle.Close();
                }
            }
        }
        #endregion
    }
}
