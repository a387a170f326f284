/*
 * Loads the assemblies that define message types. The chosen category decides which of the
 * request, event and response lists are read. Assembly names are taken from each
 * assembly-qualified type string and collected without repeats. Every .dll under the root
 * directory is then listed once, and each name is matched to a file by simple name plus .dll.
 * Matching files are loaded into the current domain. Missing files, and load failures of the three
 * caught kinds, are passed over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cynorix.Dtm;

namespace AppDomainExtension.Carriers.Parameter
{
    internal class MessageTypeLoader
    {
        /// <summary>
        /// これらのメッセージの実態型を記述しているアセンブリを、
        /// DtmのPath直下のディレクトリ配下のファイル群から探し出し、ロードします。
        /// カテゴリで指定された種類のメッセージのみを指示します。
        /// </summary>
        /// <param name="dtmMessageTypes">メッセージの実態型</param>
        /// <param name="category">ロード対象を限定するカテゴリ</param>
        /// <param name="dtmRootPath">Dtmの格納パス</param>
        public static void LoadMessageTypes(DtmMessageTypes dtmMessageTypes, LoadingCategory category, string dtmRootPath)
        {
            // A null set of message types loads nothing and does not touch the file system.
            if (null == dtmMessageTypes)
            {
                return;
            }

            var referencedAssemblies = new List<string>();
            // A category value outside these cases leaves the list empty, yet the directory is
            // still scanned.
            switch (category)
            {
                case LoadingCategory.MessagingInterfaceProvider:
                    AddReferencedAssemblies(dtmMessageTypes.RequestMessageTypes, referencedAssemblies);
                    break;
                case LoadingCategory.DtmUi:
                    AddReferencedAssemblies(dtmMessageTypes.EventMessageTypes, referencedAssemblies);
                    AddReferencedAssemblies(dtmMessageTypes.ResponseMessageTypes, referencedAssemblies);
                    break;
                case LoadingCategory.PrivateMessageSender:
                    AddReferencedAssemblies(dtmMessageTypes.ResponseMessageTypes, referencedAssemblies);
                    break;
                case LoadingCategory.Common:
                case LoadingCategory.CrossAppDomainProxy:
                    AddReferencedAssemblies(dtmMessageTypes.RequestMessageTypes, referencedAssemblies);
                    AddReferencedAssemblies(dtmMessageTypes.EventMessageTypes, referencedAssemblies);
                    AddReferencedAssemblies(dtmMessageTypes.ResponseMessageTypes, referencedAssemblies);
                    break;
            }


            // Runs only after every name is gathered, so the directory tree is listed once per
            // call.
            LoadReferencedAssemblies(dtmRootPath, referencedAssemblies);
        }

        /// <summary>
        /// メッセージの実態型からアセンブリ名を集める
        /// </summary>
        /// <param name="dtmMessageTypes">メッセージの実態型</param>
        /// <param name="referencedAssemblies">アセンブリ名</param>
        private static void AddReferencedAssemblies(IEnumerable<MessageType> dtmMessageTypes, List<string> referencedAssemblies)
        {
            if (dtmMessageTypes == null)
            {
                return;
            }

            // 全てのメッセージの実態型に対して
            foreach (var messageType in dtmMessageTypes)
            {
                // 実態型記述文字列からアセンブリ名を取り出す
                int assemblyStringIndex = messageType.MsgType.IndexOf(',');
                // The text after the first comma is the assembly name. For example, "A.Msg, A.Lib,
                // Culture=neutral" yields "A.Lib, Culture=neutral" once the leading comma and
                // spaces are trimmed. A comma at index 0, or no comma at all (-1), skips the
                // entry.
                if (assemblyStringIndex <= 0) continue;
                string asmName = messageType.MsgType.Substring(assemblyStringIndex).Trim(new[]{' ',','});

                // アセンブリ名のみの記述を作成し、リストに登録する。尚、重複しないようにする
                if (!referencedAssemblies.Contains(asmName))
                {
                    // Contains uses ordinal string equality, so two names that differ only in case
                    // or spacing are both kept.
                    referencedAssemblies.Add(asmName);
                }
            }
        }

        /// <summary>
        /// アセンブリ名を指定して、アセンブリをロードする。
        /// </summary>
        /// <param name="dtmRootPath">Dtmのパス</param>
        /// <param name="referencedAssemblies">ロードするアセンブリ名</param>
        private static void LoadReferencedAssemblies(string dtmRootPath, IEnumerable<string> referencedAssemblies)
        {
            // GetFiles lists the whole tree before the loop, so every name is matched against the
            // same snapshot. A missing root directory throws DirectoryNotFoundException out of
            // LoadMessageTypes.
            var di = new DirectoryInfo(dtmRootPath);
            var dllFiles = di.GetFiles("*.dll", SearchOption.AllDirectories);

            foreach (string assembly in referencedAssemblies)
            {
                LoadReferencedAssembly(assembly, dtmRootPath, dllFiles);
            }
        }

        // アセンブリ名で指定されたライブラリをロードする（読み込むのみで、特に何もしない）。
        // ライブラリのパスはアセンブリ名+拡張子として、ファイル名が一致するものを選ぶ。
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", Justification = "It is required by FDT2 specification.")]
        private static void LoadReferencedAssembly(string fullName, string dtmRootPath, IEnumerable<FileInfo> dllFiles)
        {
            // Only the simple name before the first comma forms the file name. For example,
            // "A.Lib, Culture=neutral" gives "A.Lib.dll".
            int indexOfCommaSeparator = fullName.IndexOf(',');

            // コンマの区切りがないならば、名前全体をアセンブリ名とする
            if (indexOfCommaSeparator == -1)
            {
                // With no comma, the whole string is the simple name, so "A.Lib" also gives
                // "A.Lib.dll".
                indexOfCommaSeparator = fullName.Length;
            }

            string fileName = fullName.Substring(0, indexOfCommaSeparator) + ".dll";
            // The match uses the file name only and ignores case. If several directories hold the
            // same name, the first file that GetFiles returned is used.
            FileInfo dllFile = dllFiles.FirstOrDefault(f => string.Compare(f.Name, fileName, StringComparison.OrdinalIgnoreCase) == 0);
            // When no file has that name, nothing is loaded and no error is raised.
            if (dllFile == null) return;

            string dllPath = dllFile.FullName;

            try
            {
                // The returned Assembly is discarded; only the effect of loading it into the
                // current domain is used here.
                Assembly.LoadFrom(dllPath);
            }
            catch(IOException)
            {
            }
            catch(BadImageFormatException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
        }

        /// <summary>
        /// Chooses the message lists from which LoadMessageTypes gathers assembly names: requests
        /// only, events and responses, responses only, or all three for the last two values.
        /// </summary>
        public enum LoadingCategory
        {
            /// <summary>
            /// フレーム-通信、ドライバ-通信
            /// </summary>
            MessagingInterfaceProvider,

            /// <summary>
            /// DtmUi
            /// </summary>
            DtmUi,

            /// <summary>
            /// フレーム-プライベートメッセージ
            /// </summary>
            PrivateMessageSender,

            /// <summary>
            /// Proxy side of a messaging interface handed out by a DTM: every message kind may cross.
            /// </summary>
            Common,

            /// <summary>
            /// UI messaging handed across the domain boundary to a UI function: every message kind may cross.
            /// </summary>
            CrossAppDomainProxy,
        }
    }
}
