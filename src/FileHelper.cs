/*
 * Packs a build's resource files into shuffled, byte-rotated bundle files, unpacks them again, and
 * copies packaged resources into a writable data folder. GenBinary reads the fb.bin listing,
 * splits its shuffled lines into groups that WritteBin writes as bundles, and writes an entry file
 * naming the bundles. ReadBinary follows that entry file, restores every file with Encrypt and
 * rebuilds files.txt. OnExtractResource and ExtractOneFile run as coroutines that share the static
 * extract_count and extract_finished counters.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using System.Text;

public class FileHelper
{
    /// <summary>
    /// One record as GetBinFiles reads it: name, md5 and size.
    /// </summary>
    public struct BinFile
    {
        public string name;
        public string md5;
        public long size;
        public BinFile(string name, string md5, long size)
        {
            this.name = name;
            this.md5 = md5;
            this.size = size;
        }
    }

    /// <summary>
    /// Hashed with Util.md5 to name the entry file that GenBinary writes and ReadBinary looks for.
    /// </summary>
    static string entryKey = "where is the road";
    /// <summary>
    /// Direction passed to encryption: ENCRYPT rotates each byte right, and DECRYPT rotates it back
    /// left by the same amount.
    /// </summary>
    static int ENCRYPT = 1;
    static int DECRYPT = -1;
    /// <summary>
    /// Bumped by every GetRandomToken call and every bundle written, so token suffixes keep rising
    /// during the process.
    /// </summary>
    static int index = 0;

    /// <summary>
    /// Deletes to_path first, then recreates the tree of from_path under it by swapping the path
    /// prefix of each file.
    /// </summary>
    private static void CopyPath(string from_path, string to_path)
    {
        if (Directory.Exists(to_path))
        {
            Directory.Delete(to_path, true);
        }
        string[] files = Directory.GetFiles(from_path, "*.*", System.IO.SearchOption.AllDirectories);
        for (int i = 0; i < files.Length; i++)
        {
            string file = files[i].Replace("\\", "/").Replace(from_path, to_path);
            if (!Directory.Exists(Directory.GetParent(file).FullName))
            {
                Directory.CreateDirectory(Directory.GetParent(file).FullName);
            }
            File.Copy(files[i], file, true);
        }
    }

    /// <summary>
    /// Reads an Int32 count, then that many entries, each made of two strings and an Int64 size.
    /// </summary>
    public static BinFile[] GetBinFiles(string binFile)
    {
        FileStream fs = File.Open(binFile, FileMode.Open, FileAccess.Read);
        BinaryReader reader = new BinaryReader(fs);
        int finNum = reader.ReadInt32();
        BinFile[] binFiles = new BinFile[finNum];
        for (int i = 0; i < finNum; ++i)
        {
            binFiles[i] = new BinFile(reader.ReadString(), reader.ReadString(), reader.ReadInt64());
        }

        reader.Close();
        fs.Close();

        return binFiles;
    }

    public static bool GenBinary(string outDir)
    {
        string listTxt = outDir + "fb.bin";
        if (!File.Exists(listTxt))
        {
            return false;
        }

        // Files are read from this copy because outDir, which holds the originals, is deleted and
        // recreated below before any bundle is written.
        string tempOut = Application.dataPath + "/TempOut/";
        CopyPath(outDir, tempOut);

        listTxt = tempOut + "fb.bin";
        if (!File.Exists(listTxt))
        {
            return false;
        }

        List<string> fileLines = new List<string>(GenRandomArray(File.ReadAllLines(listTxt)));
        if (Directory.Exists(outDir))
        {
            Directory.Delete(outDir, true);
        }
        Directory.CreateDirectory(outDir);

        int everyfile = 50;
        List<string> filelist = new List<string>();
        List<string> binlist = new List<string>();
        for (int i = 0, len = fileLines.Count; i < len; ++i)
        {
            filelist.Add(fileLines[i]);
            // A bundle is flushed every 50 lines and at the last line: 120 lines give bundles of
            // 50, 50 and 20. An empty listing writes no bundle.
            if (filelist.Count >= everyfile || i == fileLines.Count - 1)
            {
                string bin = Util.md5(GetRandomToken());
                binlist.Add(bin);

                WritteBin(tempOut, filelist.ToArray(), outDir + bin);

                filelist = new List<string>();
                index++;
            }
        }

        // Entry file layout: total line count, bundle count, then each bundle name; ReadBinary
        // reads it in this same order.
        BinaryWriter writer = new BinaryWriter(File.Create(outDir + Util.md5(entryKey)));
        writer.Write(fileLines.Count);
        writer.Write(binlist.Count);
        for (int i = 0; i < binlist.Count; ++i)
        {
            writer.Write(binlist[i]);
        }

        writer.Flush();
        writer.Close();

        Directory.Delete(tempOut, true);

        return true;
    }

    /// <summary>
    /// Each entry holds the four fb.bin fields and a token as strings, then the rotated bytes with
    /// no length prefix. ReadBinary reads as many bytes as the size field says, so that field must
    /// equal the file's length. A listed file that is missing gets no entry.
    /// </summary>
    public static void WritteBin(string InDir, string[] filecontent, string filename)
    {
        BinaryWriter writer = new BinaryWriter(File.Create(filename));
        writer.Write(filecontent.Length);
        int written = 0;

        foreach (string l in filecontent)
        {
            // Each line is split on '|' and needs at least four fields: path, md5, size, and a
            // fourth field that ReadBinary carries through to files.txt.
            string[] arr = l.Split('|');
            string path = InDir + arr[0];
            if (!File.Exists(path))
            {
                Debug.LogError(string.Format("{0} not exists!", path));
                continue;
            }
            writer.Write(arr[0]);
            writer.Write(arr[1]);
            writer.Write(arr[2]);
            writer.Write(arr[3]);
            // A fresh token is the key for each file; it is stored beside the bytes so ReadBinary
            // can reverse the rotation.
            string token = GetRandomToken();
            writer.Write(token);
            byte[] bytes = File.ReadAllBytes(path);
            writer.Write(Encrypt(bytes, token, ENCRYPT));
            written++;
        }
        // The count up front covers only the entries written.
        writer.Seek(0, SeekOrigin.Begin);
        writer.Write(written);

        writer.Flush();
        writer.Close();
    }

    /// <summary>
    /// Draws indices without replacement: each round picks one of the remaining positions at random
    /// and removes it, so every element appears exactly once. An empty array gives an empty result.
    /// </summary>
    public static string[] GenRandomArray(string[] array)
    {
        int length = array.Length;
        List<int> arr = new List<int>();
        for (int i = 0; i < length; ++i)
        {
            arr.Add(i);
        }

        List<string> rarr = new List<string>();
        while (arr.Count > 0)
        {
            int radIndex = UnityEngine.Random.Range(0, arr.Count);
            int i = arr[radIndex];
            arr.RemoveAt(radIndex);
            rarr.Add(array[i]);
        }

        return rarr.ToArray();
    }

    public static IEnumerator ReadBinary(string dir, string outPath, Action<float, bool> progress)
    {
        string fileTxt = dir + Util.md5(entryKey);
        // With no entry file there is nothing to unpack, so the caller is told at once that the
        // work is done.
        if (!File.Exists(fileTxt))
        {
            if (progress != null)
            {
                progress(1, true);
            }
            yield break;
        }

        FileStream fs = File.Open(fileTxt, FileMode.Open, FileAccess.Read);
        BinaryReader reader = new BinaryReader(fs);
        int fileNum = reader.ReadInt32();
        int binaryNum = reader.ReadInt32();
        List<string> fileName = new List<string>();
        for (int i = 0; i < binaryNum; ++i)
        {
            fileName.Add(reader.ReadString());
        }
        reader.Close();

        int progressIndex = 0;
        StringWriter writter = new StringWriter();
        for (int i = 0; i < fileName.Count; ++i)
        {
            fileTxt = dir + fileName[i];
            // A listed bundle that is missing is skipped, and its files still count toward fileNum
            // without ever being reported.
            if (File.Exists(fileTxt))
            {
                fs = File.Open(fileTxt, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(fs);
                int count = reader.ReadInt32();
                for (int j = 0; j < count; ++j)
                {
                    string name = reader.ReadString();
                    string md5 = reader.ReadString();
                    // Size was written as text, so it is parsed back before ReadBytes takes
                    // exactly that many bytes, which leaves the reader at the next entry.
                    int size = int.Parse(reader.ReadString());
                    string cat = reader.ReadString();
                    string token = reader.ReadString();

                    // files.txt is rebuilt with a name|md5|size|cat line for each file unpacked.
                    writter.WriteLine(string.Join("|", new string[] { name, md5, size.ToString(), cat }));
                    byte[] bytes = reader.ReadBytes(size);
                    name = outPath + name;
                    string filePath = Path.GetDirectoryName(name);
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }

                    if (progress != null)
                    {
                        // Progress is reported before each write: with fileNum 120, the third file
                        // reports 2/120.
                        progress(progressIndex++ / (float)fileNum, false);
                    }
                    File.WriteAllBytes(name, Encrypt(bytes, token, DECRYPT));
                }

                reader.Close();
                // Yields once per bundle, so a large unpack is spread over frames.
                yield return null;
            }
        }

        File.WriteAllText(outPath + "files.txt", writter.ToString());
        writter.Close();
        if (progress != null)
        {
            progress(1, true);
        }
        yield return null;
    }

    /// <summary>
    /// Each byte uses the password byte at the same index modulo the password length, so a 3-byte
    /// token keys bytes 0, 3 and 6 with its first byte.
    /// </summary>
    public static byte[] Encrypt(byte[] buffer, string password, int method)
    {
        byte[] encryptedBuffer = new byte[buffer.Length];
        byte[] passBuffer = System.Text.Encoding.ASCII.GetBytes(password);

        for (int i = 0; i < buffer.Length; i++)
        {
            encryptedBuffer[i] = encryption(buffer[i], passBuffer[i % passBuffer.Length], method);
        }
        return encryptedBuffer;
    }

    static byte encryption(byte msg, byte key, int method)
    {
        // Method 1 gives a right rotation by k = key % 8. Method -1 maps k to 8 - k, and a k of 0
        // stays 0, so the reverse pass rotates right by 8 - k, which is a left rotation by k.
        int s = method * (key % 8);
        key = (byte)((s >= 0) ? s : s + 8);
        int msg_int = msg & 0xFF;
        int b = (int)Mathf.Pow(2, key) - 1;
        int pice = msg_int & b;
        msg_int >>= key;
        pice <<= (8 - key);
        // Example: msg 3 with k 1 moves its low bit to the top, giving 129; the reverse pass with
        // 7 turns 129 back into 3.
        msg_int = msg_int | pice;
        return (byte)(0xff & msg_int);
    }

    /// <summary>
    /// Maps 0–25 to 'a'–'z', 26–51 to 'A'–'Z' and 52–61 to '0'–'9'; 27 gives 'B'.
    /// </summary>
    static char NumToChar(int num)
    {
        if (num < 26)
        {
            return (char)(num + 97);
        }
        else if (num < 52)
        {
            return (char)(num + 65 - 26);
        }
        else
        {
            return (char)(num + 48 - 52);
        }
    }

    public static string GetRandomToken()
    {
        // Random.Range with ints excludes its upper bound, so the middle part is 1 to 9 characters
        // long.
        int size = UnityEngine.Random.Range(1, 10);

        StringBuilder sb = new StringBuilder(size + 1);
        for (int i = 0; i < size; ++i)
        {
            sb.Append(FileHelper.NumToChar(UnityEngine.Random.Range(0, 62)));
        }
        // The first character is always a letter, and the _index suffix keeps tokens distinct
        // within a run, for example a letter, three characters, then _7.
        return string.Format("{0}{1}_{2}", FileHelper.NumToChar(UnityEngine.Random.Range(0, 52)), sb.ToString(), index++);
    }

    /// <summary>
    /// Runs on behaviour because a static method cannot start the per-file coroutines itself.
    /// </summary>
    public static IEnumerator OnExtractResource(MonoBehaviour behaviour, Action<float, bool> progress)
    {
        string dataPath = Util.DataPath;
        string resPath = Util.AppContentPath();
        extract_count = 0;
        extract_finished = 0.0f;

        string infile = Util.GetStreamingPath() + "files.txt";
        string outfile = dataPath + "files.txt";
        // files.txt in the data folder is deleted first and written again only after every file is
        // copied, so afterwards it exists only if the run reached the end.
        if (File.Exists(outfile))
        {
            File.Delete(outfile);
        }

        WWW in_file_www = new WWW(infile);
        yield return in_file_www;
        string[] files = in_file_www.text.Split('\n');

        string files_txt_byte = files[0].Split('|')[3];
        byte[] files_txt_bytes = System.Text.Encoding.Default.GetBytes(files_txt_byte + files_txt_byte + files_txt_byte);
        foreach(var file in files)
        {
            if (string.IsNullOrEmpty(file))
                continue;
            var fs = file.Split('|');
            infile = resPath + fs[0];
            outfile = dataPath + fs[0];
            long file_size = long.Parse(fs[2]);

            string dir = Path.GetDirectoryName(outfile);
            if (!Directory.Exists(dir)) 	{ Directory.CreateDirectory(dir); }
            extract_count++;
            behaviour.StartCoroutine(ExtractOneFile(infile, outfile));
            // At most 50 copies are in flight at once; the loop waits and reports progress until
            // some of them finish. files.Length also counts empty lines.
            while (extract_count >= 50)
            {
                if(progress != null)
                {
                    progress(extract_finished / files.Length, false);
                }
                yield return 0;
            }
        }
        while (extract_count > 0)
        {
            if (progress != null)
            {
                progress(extract_finished / files.Length, false);
            }
            yield return 0;
        }
        infile = resPath + "files.txt";
        outfile = dataPath + "files.txt";
        // On Android, packaged files can't be read with the File APIs, so WWW loads them;
        // elsewhere a plain copy is used.
        if (RuntimePlatform.Android == Application.platform)
        {
            WWW www = new WWW(infile);
            yield return www;
            if (www.isDone)
            {
                File.WriteAllBytes(outfile, www.bytes);
            }
            www.Dispose();
        }
        else File.Copy(infile, outfile, true);
		yield return 0;
        if (progress != null)
            progress(1, true);
    }

    private static IEnumerator ExtractOneFile(string infile, string outfile)
    {
        if (RuntimePlatform.Android == Application.platform)
        {
            using (WWW www = new WWW(infile))
            {
                yield return www;
                if (www.isDone)
                {
                    File.WriteAllBytes(outfile, www.bytes);
                }
                www.Dispose();
            }
        }
        else File.Copy(infile, outfile, true);
        // The counters change only after the copy, and they are what the throttling and final wait
        // loops in OnExtractResource poll.
        extract_count--;
        extract_finished++;
    }
    public static int extract_count = 0;
    public static float extract_finished = 0;
}
