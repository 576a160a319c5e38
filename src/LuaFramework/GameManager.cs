/*
 * Keeps the data folder in step with a remote files list. On first run, CheckExtractResource fills
 * the data folder from the package unless the data folder's files.txt already exists. After that,
 * CheckUpdate, UpdateSpecificPath and DownLoadDetachFile each start one download coroutine. That
 * coroutine fetches the remote files.txt, picks the wanted lines whose md5 differs from the local
 * list, and downloads those files one by one. Ignore paths and detach groups set by scripts decide
 * which files CheckUpdate leaves out. The check and size methods read the remote list kept from
 * the last fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    /// <summary>
    /// First-run extraction of the package, hot update from AppConst.WebUrl, and groups of files
    /// that are downloaded only on demand. Progress functions hear (progress, false) as files arrive,
    /// (1, true) at the end, and (progress, true, error) when a fetch fails.
    /// </summary>
    public class GameManager : Manager
    {
        #region public variable
        public string BaseVersion;
        #endregion

        #region private variable
        /// <summary>
        /// Path prefixes that CheckUpdate skips; SetPatchIgnorePaths replaces the whole list.
        /// </summary>
        private List<string> ignorePaths = new List<string>();
        /// <summary>
        /// Detach groups: a key mapped to path prefixes. A file under any group's prefix is left
        /// out of CheckUpdate and fetched only by DownLoadDetachFile for that key.
        /// </summary>
        private Dictionary<string, string[]> detachDic = new Dictionary<string, string[]>();
        /// <summary>
        /// The remote files.txt last fetched, by file name; null until one is fetched.
        /// </summary>
        private Dictionary<string, string[]> remoteFiles;
        /// <summary>
        /// Every download coroutine started, so that RestDownloadState can stop them.
        /// </summary>
        private List<Coroutine> downloads = new List<Coroutine>();
        #endregion

        #region public method
        public void SetPatchIgnorePaths(string[] paths)
        {
            ignorePaths = new List<string>(paths);
        }

        public void CheckExtractResource(LuaFunction func)
        {
            // A files.txt in the data folder marks a finished extraction, so the function hears
            // (1, true) at once and nothing is copied.
            if (File.Exists(LocalListPath))
            {
                func.Call(1, true);
                return;
            }
            StartCoroutine(OnExtract(func));
        }

        /// <summary>
        /// True when the remote version is not newer, comparing the dot-separated numbers part by part.
        /// </summary>
        public bool NoNeedUpdate(string localVersion, string remoteVersion)
        {
            string[] local = localVersion.Split('.');
            string[] remote = remoteVersion.Split('.');
            // Compared part by part, with a missing part counted as 0. For example, local 1.2.10
            // against remote 1.2.9 stops at the third part: 9 < 10 gives true. Also, 1.2 against
            // 1.2.0 is equal and gives true. int.Parse throws on a part that is not a number.
            for (int i = 0; i < Math.Max(local.Length, remote.Length); i++)
            {
                int l = i < local.Length ? int.Parse(local[i]) : 0;
                int r = i < remote.Length ? int.Parse(remote[i]) : 0;
                if (l != r)
                {
                    return r < l;
                }
            }
            return true;
        }

        public void CheckUpdate(LuaFunction func)
        {
            // Everything except ignored and detached files.
            StartDownload(name => !IsUnder(name, ignorePaths) && !IsDetached(name), func);
        }

        public void AddDetachDic(string key, string[] paths)
        {
            // Setting a key again replaces that group's prefixes.
            detachDic[key] = paths;
        }

        public void DownLoadDetachFile(string key, LuaFunction func)
        {
            StartDownload(name => InGroup(key, name), func);
        }

        /// <summary>
        /// True when no file of the group is left to download; false before any list is fetched.
        /// </summary>
        public bool CheckDownLoadDetachFile(string key)
        {
            return remoteFiles != null && Differing(name => InGroup(key, name)).Count == 0;
        }

        public void CheckDownLoadDetachFile(LuaFunction func)
        {
            // Loops over a copy of the keys, so a callback that calls AddDetachDic does not change
            // the dictionary while it is being enumerated.
            foreach (string key in new List<string>(detachDic.Keys))
            {
                func.Call(key, CheckDownLoadDetachFile(key));
            }
        }

        public void RestDownloadState()
        {
            // A stopped download keeps the files already written and their lines in files.txt, so
            // a later download fetches only what is still missing.
            foreach (Coroutine co in downloads)
            {
                StopCoroutine(co);
            }
            downloads.Clear();
        }

        public bool NeedUpdateSpecific(string path)
        {
            // With no list fetched yet, the path counts as needing an update.
            return remoteFiles == null || Differing(name => name.StartsWith(path)).Count > 0;
        }

        /// <summary>
        /// The total size of the files under the prefix that UpdateSpecificPath would download.
        /// </summary>
        public double GetAllDownloadedSize(string path)
        {
            // Sums the third field of each differing line; for example, two lines with 1200 and
            // 800 give 2000. The result is 0 before any list is fetched.
            double size = 0;
            foreach (string[] line in Differing(name => name.StartsWith(path)))
            {
                size += long.Parse(line[2]);
            }
            return size;
        }

        public void UpdateSpecificPath(string path, LuaFunction func)
        {
            StartDownload(name => name.StartsWith(path), func);
        }

        public void WriteTimeVersion(string fileName, string version)
        {
            Directory.CreateDirectory(Util.DataPath);
            File.WriteAllText(Util.DataPath + fileName, version);
        }
        #endregion

        #region private method
        private static string LocalListPath
        {
            get { return Util.DataPath + "files.txt"; }
        }

        /// <summary>
        /// Unpacks bundles packed by FileHelper.GenBinary, else copies the files the package lists.
        /// </summary>
        private IEnumerator OnExtract(LuaFunction func)
        {
            Directory.CreateDirectory(Util.DataPath);
            // Progress from unpacking is forwarded, but its done signal is not, because whether
            // files.txt exists afterwards decides how extraction ends.
            yield return FileHelper.ReadBinary(Util.AppContentPath(), Util.DataPath, (progress, done) =>
            {
                if (!done)
                {
                    func.Call(progress, false);
                }
            });
            // If files.txt is present after unpacking, extraction is finished; otherwise the files
            // the package lists are copied, with their progress and completion passed straight to
            // func.
            if (File.Exists(LocalListPath))
            {
                func.Call(1, true);
                yield break;
            }
            yield return FileHelper.OnExtractResource(this, (progress, done) => func.Call(progress, done));
        }

        /// <summary>
        /// A files list by name; each line is name|md5|size|cat.
        /// </summary>
        private static Dictionary<string, string[]> ParseList(string text)
        {
            Dictionary<string, string[]> list = new Dictionary<string, string[]>();
            foreach (string line in text.Split('\n'))
            {
                // Trim strips a trailing carriage return from CRLF lists. Lines with fewer than
                // three fields, such as blank ones, are dropped. A repeated name keeps its last
                // line.
                string[] fields = line.Trim().Split('|');
                if (fields.Length >= 3)
                {
                    list[fields[0]] = fields;
                }
            }
            return list;
        }

        private static Dictionary<string, string[]> ReadLocalList()
        {
            // With no local list, the dictionary is empty, so every wanted remote file counts as
            // differing.
            return ParseList(File.Exists(LocalListPath) ? File.ReadAllText(LocalListPath) : string.Empty);
        }

        private static bool IsUnder(string name, IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                // A plain string prefix: "ui" matches both "ui/a" and "uiextra/b".
                if (name.StartsWith(path))
                {
                    return true;
                }
            }
            return false;
        }

        private bool InGroup(string key, string name)
        {
            string[] paths;
            return detachDic.TryGetValue(key, out paths) && IsUnder(name, paths);
        }

        private bool IsDetached(string name)
        {
            foreach (string key in detachDic.Keys)
            {
                if (InGroup(key, name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The remote lines, among those wanted, whose md5 the local list lacks or differs from.
        /// </summary>
        private List<string[]> Differing(Predicate<string> wanted)
        {
            List<string[]> list = new List<string[]>();
            if (remoteFiles == null)
            {
                return list;
            }
            // Reread from disk on each call, so the result reflects files that OnDownload has just
            // written.
            Dictionary<string, string[]> local = ReadLocalList();
            foreach (string[] remote in remoteFiles.Values)
            {
                string[] mine;
                // Differs when the name is absent locally or its second field, the md5, does not
                // match.
                if (wanted(remote[0]) && (!local.TryGetValue(remote[0], out mine) || mine[1] != remote[1]))
                {
                    list.Add(remote);
                }
            }
            return list;
        }

        private void StartDownload(Predicate<string> wanted, LuaFunction func)
        {
            downloads.Add(StartCoroutine(OnDownload(wanted, func)));
        }

        private IEnumerator OnDownload(Predicate<string> wanted, LuaFunction func)
        {
            WWW listWWW = new WWW(AppConst.WebUrl + "files.txt");
            yield return listWWW;
            if (!string.IsNullOrEmpty(listWWW.error))
            {
                // A failed list fetch reports progress 0, leaves remoteFiles as it was, and
                // downloads nothing.
                func.Call(0, true, listWWW.error);
                yield break;
            }
            // Stored before the diff, so later checks see this list even if a file download below
            // fails.
            remoteFiles = ParseList(listWWW.text);
            List<string[]> files = Differing(wanted);
            for (int i = 0; i < files.Count; i++)
            {
                string name = files[i][0];
                WWW www = new WWW(AppConst.WebUrl + name);
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    // Progress counts only the files done; with 4 files and the third failing (i =
                    // 2), the function hears 0.5.
                    func.Call(i / (float)files.Count, true, www.error);
                    yield break;
                }
                string outfile = Util.DataPath + name;
                Directory.CreateDirectory(Path.GetDirectoryName(outfile));
                File.WriteAllBytes(outfile, www.bytes);
                // The local list is rewritten after every file, so an interrupted download keeps
                // its record. The remote line is stored as is, so its md5 matches next time.
                Dictionary<string, string[]> local = ReadLocalList();
                local[name] = files[i];
                List<string> lines = new List<string>();
                foreach (string[] line in local.Values)
                {
                    lines.Add(string.Join("|", line));
                }
                File.WriteAllLines(LocalListPath, lines);
                // For 4 files, the first success reports 0.25 and the last reports 1.
                func.Call((i + 1) / (float)files.Count, false);
            }
            // Also reached when nothing differs, giving (1, true) without downloading any file.
            func.Call(1, true);
        }
        #endregion
    }
}
