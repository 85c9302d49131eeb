/*
 * Collects edited UI strings per translator and uploads them to a remote translation web service.
 * AddAssistedTranslator registers a translator together with its pending store, and
 * UpdateTranslation writes a new text locally while keeping the old/new pair. The Send entry
 * points ask the user for confirmation, log in through ServerLoginDialog and Connect when not
 * connected, and upload each pair. Each pair that is sent is dropped from the store and flagged
 * for a local database refresh. Connection, credentials and pending data are all static, so every
 * caller shares them. Registration must come before updates for that translator id.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.ServiceModel;
using AlveRo.PolyglotService;
using Welvidex.Bim.Tools.Managed;
using System.ServiceModel.Channels;

namespace AlveRo.Gui
{
    public class TranslationSender
    {
        /// <summary>
        /// Keyed by translator id, with the same keys as dicPendingTranslationsDictionaries.
        /// AddAssistedTranslator fills both maps, which lets SendPendingTranslations index this one
        /// by any pending key.
        /// </summary>
        static Dictionary<long, StringTranslatorCs> assistedTranslators = new Dictionary<long, StringTranslatorCs>();

        static PolyglotServiceClient proxy = null;
        /// <summary>
        /// Set by Connect and cleared when an upload throws a communication or timeout error. While
        /// it is false, SendTranslation and MoveAndUploadSuperToolTipImage return false without
        /// calling the service.
        /// </summary>
        static bool isConnected = false;
        static string logonName = "";
        static string passwordSha = "";

        static string userName = "";
        static string userCompany = "";
        static string userMail = "";

        /// <summary>
        /// Once set, SendPendingTranslationsOnExit does nothing for the rest of the process.
        /// </summary>
        static bool remindedOnExit = false;

        /// <summary>
        /// One edited string. originalTranslation keeps the text from before the first edit, and
        /// later edits replace only newTranslation. For example, editing "A" to "B" and then to "C"
        /// leaves the original "A" and the new "C".
        /// </summary>
        internal class PendingTranslation
        {
            public string newTranslation = null;
            public string originalTranslation = null;

            public PendingTranslation(string oldStr, string newStr)
            {
                originalTranslation = oldStr;
                newTranslation = newStr;
            }
        }

        /// <summary>
        /// Pending edits of one translator, grouped by translation type and then by automation id,
        /// plus the application id passed to the service.
        /// </summary>
        internal class PendingTranslationsData
        {
            public Dictionary<TranslationTypeCs, Dictionary<long, PendingTranslation>> dicTranslations = new Dictionary<TranslationTypeCs, Dictionary<long, PendingTranslation>>();
            public int polyglotAppId = 0;

            public PendingTranslationsData(int polyglotAppId)
            {
                this.polyglotAppId = polyglotAppId;
                // One inner dictionary is made for every enum value, so indexing dicTranslations
                // by any type never misses.
                foreach (TranslationTypeCs type in Enum.GetValues(typeof(TranslationTypeCs)))
                {
                    dicTranslations[type] = new Dictionary<long, PendingTranslation>();
                }
            }

            /// <summary>
            /// Total number of pending edits over all types.
            /// </summary>
            public int Count()
            {
                int nCount = 0;
                foreach (var dic in dicTranslations)
                    nCount += dic.Value.Count();

                return nCount;
            }
        }
        
        static Dictionary<long, PendingTranslationsData> dicPendingTranslationsDictionaries = new Dictionary<long, PendingTranslationsData>();

        /// <summary>
        /// Tries the first endpoint and falls back to the second, then checks the credentials with
        /// GetUserInfo. A null user info counts as a wrong name or password: it clears isConnected
        /// and returns false, so the next send asks for a login again. On success, the name,
        /// company and email are stored for SendTranslation.
        /// </summary>
        public static bool Connect(string user, string password)
        {
           // First try with updated production server.
           string uriSVC = "http://documentation.translations.example/svc/PolyglotService.svc";
           isConnected = AddProxy(uriSVC);

           // If this failed try with previous version of server.
           if (!isConnected)
           {
              uriSVC = "http://translation.translations.example/svc/PolyglotService.svc";
              isConnected = AddProxy(uriSVC);
           }

           if (!isConnected)
           {
              proxy = null;
              MessageBox.Show("Connection to server failed! Please try again.", "Welvidex Translation Assist", MessageBoxButton.OK, MessageBoxImage.Error);
              return false;
           }

           logonName = user;
           // The service receives this hash string, never the plain password.
           passwordSha = CalculateSHA1Hash(password);
           UserInfo ui = proxy.GetUserInfo(logonName, passwordSha, logonName);
           if (ui == null)
           {
              MessageBox.Show("Wrong password or user name! Please try again.", "Welvidex Translation Assist", MessageBoxButton.OK, MessageBoxImage.Error);
              isConnected = false;
              return false;
           }

           userName = ui.Name;
           userCompany = ui.Company;
           userMail = ui.Email;
           return true;
        }

        /// <summary>
        /// Builds a client for the endpoint with a five-minute operation timeout. The state test
        /// accepts Created, Opening or Opened, so a client that has just been built passes it. The
        /// server is first reached by the GetUserInfo call in Connect. Only an exception during
        /// construction gives false.
        /// </summary>
        private static bool AddProxy(string uriSVC)
        {
            try
            {
                EndpointAddress address = new EndpointAddress(uriSVC);
                BasicHttpBinding httpBinding = new BasicHttpBinding();
                proxy = new PolyglotServiceClient(httpBinding, address);

                proxy.InnerChannel.OperationTimeout = new TimeSpan(0, 5, 0);
                return !(proxy.State != CommunicationState.Opening &&
                         proxy.State != CommunicationState.Opened &&
                         proxy.State != CommunicationState.Created);
            }
            catch (Exception exc)
            {
                // if something goes wrong, always return false so we try with next server.
                MessageBox.Show(exc.ToString(), "Exception");
            }
            return false;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes and writes each byte as a decimal number with no separator or
        /// padding. For example, the bytes 10, 5 and 255 give "105255", so the length of the string
        /// varies.
        /// </summary>
        private static string CalculateSHA1Hash(string input)
        {
            SHA1 sha1 = new SHA1Managed();

            //compute hash from the bytes of text
            byte[] shaResult = sha1.ComputeHash(Encoding.UTF8.GetBytes(input));

            //concatenate the decimal byte values
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < shaResult.Length; i++)
            {
                builder.Append(shaResult[i].ToString());
            }

            return builder.ToString();
        }

        /// <summary>
        /// Both maps are filled only when the id is new. Registering an id again keeps its existing
        /// translator and pending edits, together with the application id first given.
        /// </summary>
        public static void AddAssistedTranslator(long translatorId, int polyglotAppId)
        {
            if (!assistedTranslators.ContainsKey(translatorId))
                assistedTranslators[translatorId] = StringTranslatorCs.GetInstance(translatorId);

            if (!dicPendingTranslationsDictionaries.ContainsKey(translatorId))
                dicPendingTranslationsDictionaries[translatorId] = new PendingTranslationsData(polyglotAppId);
        }

        /// <summary>
        /// Returns false when the translator is not registered, when the text equals the current
        /// translation, or when the local update fails. If TranslateString fails, the old text is
        /// taken as "". A second edit of the same id replaces only the new text, so the original
        /// from the first edit is kept.
        /// </summary>
        public static bool UpdateTranslation(long translatorId, TranslationTypeCs type, int automationId, string newTranslation)
        {
            if (!assistedTranslators.ContainsKey(translatorId) || !dicPendingTranslationsDictionaries.ContainsKey(translatorId))
                return false;

            StringTranslatorCs translator = assistedTranslators[translatorId];
            string oldTranslation = "";
            if (!translator.TranslateString(automationId, ref oldTranslation, type))
                oldTranslation = "";

            if (newTranslation.CompareTo(oldTranslation) == 0)
                return false;

            if (!translator.UpdateTranslation(type, automationId, newTranslation))
                return false;

            PendingTranslationsData ptd = dicPendingTranslationsDictionaries[translatorId];
            if (ptd.dicTranslations[type].ContainsKey(automationId))
                ptd.dicTranslations[type][automationId].newTranslation = newTranslation;
            else
                ptd.dicTranslations[type].Add(automationId, new PendingTranslation(oldTranslation, newTranslation));

            return true;
        }

        public static int CountPendingTranslations()
        {
            int nCount = 0;
            foreach (var dic in dicPendingTranslationsDictionaries.Values)
            {
                nCount += dic.Count();
            }

            return nCount;
        }

        /// <summary>
        /// Empties every pending store but keeps the registrations and their application ids.
        /// </summary>
        public static void ClearPendingTranslations()
        {
            foreach (var strNRStrDictData in dicPendingTranslationsDictionaries.Values)
            {
                foreach (var dic in strNRStrDictData.dicTranslations.Values)
                {
                    dic.Clear();
                }
            }
        }

        /// <summary>
        /// The flag is set only when something is pending, and before the prompt. The user is thus
        /// asked at most once per process, even after answering No.
        /// </summary>
        public static void SendPendingTranslationsOnExit()
        {
            if (remindedOnExit)
                return;

            int pendingCount = CountPendingTranslations();
            if (pendingCount == 0)
                return;

            remindedOnExit = true;

            SendPendingTranslations();
        }

        /// <summary>
        /// Unlike the other entry points, this one tells the user when nothing is pending.
        /// </summary>
        public static void SendPendingTranslationsOnApply()
        {
            int pendingCount = CountPendingTranslations();
            if (pendingCount == 0)
            {
                MessageBox.Show("There are currently no pending strings to be sent", "Welvidex Translation Assist", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            SendPendingTranslations();
        }

        public static void SendPendingTranslationsOnDialog()
        {
            SendPendingTranslations();
        }

        /// <summary>
        /// True when any pending edit, of any translator or type, has exactly this new text.
        /// </summary>
        public static bool IsPendingTranslation(string translationText)
        {
            foreach (var strNRStrDictData in dicPendingTranslationsDictionaries.Values)
            {
                foreach (var dic in strNRStrDictData.dicTranslations.Values)
                {
                    foreach (var kvp in dic)
                    {
                        if (kvp.Value.newTranslation.Equals(translationText))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Asks for confirmation, and logs in through ServerLoginDialog when not connected. The
        /// result of Connect is not read; isConnected is checked after it. For each translator,
        /// every pending edit is prepared by MoveAndUploadSuperToolTipImage and then sent. Sent ids
        /// are removed and flagged for the local database, and UpdateLocalMdb runs for every
        /// translator, even one with nothing sent. Exceptions other than the two caught ones
        /// propagate out of the loop.
        /// </summary>
        private static void SendPendingTranslations()
        {
            int pendingCount = CountPendingTranslations();
            if (pendingCount == 0)
                return;

            string message = "There are " + pendingCount.ToString() + " unsent translated strings. Send those translation requests?";
            MessageBoxResult answer = MessageBox.Show(message, "Welvidex Translation Assist", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (answer != MessageBoxResult.Yes)
                return;

            if (!isConnected)
            {
                ServerLoginDialog serverLoginDialog = new ServerLoginDialog();
                serverLoginDialog.ShowDialog();
                if (!serverLoginDialog.AllowConnect())
                    return;

                Connect(serverLoginDialog.logonName, serverLoginDialog.password);
            }

            if (!isConnected)
                return;

            foreach (var kvp in dicPendingTranslationsDictionaries)
            {
                PendingTranslationsData ptdData = kvp.Value;
                StringTranslatorCs translator = assistedTranslators[kvp.Key];

                string strMdbName = System.IO.Path.GetFileName(translator.GetDatabaseFullPath());
                string strLanguageName = translator.GetLanguageName();
                int translatorId = translator.GetTranslatorId();
                // Sent ids are gathered here and removed after the loop, because removing entries
                // from a dictionary while it is being enumerated throws InvalidOperationException.
                Dictionary<TranslationTypeCs, List<long>> dicIdsToRemove = new Dictionary<TranslationTypeCs, List<long>>();
                foreach (TranslationTypeCs type in Enum.GetValues(typeof(TranslationTypeCs)))
                {
                    dicIdsToRemove[type] = new List<long>();
                }

                foreach (var translationGroup in ptdData.dicTranslations)
                {
                    TranslationTypeCs type = translationGroup.Key;
                    // The table number sent to the service is the numeric value of the translation
                    // type.
                    string strTableNumber = ((int)type).ToString();

                    foreach (var kvpTranslation in translationGroup.Value)
                    {
                        long automationId = kvpTranslation.Key;
                        string oldBasicTranslation = kvpTranslation.Value.originalTranslation;
                        string newBasicTranslation = kvpTranslation.Value.newTranslation;

                        bool sent = false;
                        try
                        {
                            // Super tooltip image should be accessible.
                            if (!TranslationSender.MoveAndUploadSuperToolTipImage(translatorId, ptdData.polyglotAppId, (int)automationId, strMdbName, type, ref newBasicTranslation))
                            {
                               continue;
                            }
                            sent = SendTranslation(strMdbName, strTableNumber, (int)automationId, strLanguageName, oldBasicTranslation, newBasicTranslation, ptdData.polyglotAppId);
                        }
                        catch (CommunicationException)
                        {
                            // After a communication or timeout error, later entries are not sent
                            // and stay pending for another try.
                            isConnected = false;
                        }
                        catch (TimeoutException)
                        {
                            isConnected = false;
                        }
                        if (sent)
                        {
                            dicIdsToRemove[type].Add(automationId);
                            translator.AddStringIdToUpdateInLocalMdb((int)automationId, type);
                        }
                    }
                }

                foreach (var kvp2 in dicIdsToRemove)
                {
                    TranslationTypeCs type = kvp2.Key;
                    foreach (long automationId in kvp2.Value)
                    {
                        ptdData.dicTranslations[type].Remove(automationId);
                    }
                }

                translator.UpdateLocalMdb();
            }

            // The count sent is the pending count before sending minus the count left. For
            // example, with 5 pending and 3 left the message reads "2 strings successfully sent".
            MessageBox.Show((pendingCount - CountPendingTranslations()).ToString() + " strings successfully sent", "Welvidex Translation Assist", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Packs the sender details and the string data into an 11-element array in the fixed order
        /// the service reads. A return value of 0 from UploadTranslation counts as accepted.
        /// </summary>
        public static bool SendTranslation(string strMdbName, string strTableNumber, int nId, 
                                           string strLanguageName, string strOrigTranslation, 
                                           string strTranslation, int applicationId)
        {
            if (!isConnected)
                return false;

            string[] strParams = new string[11];
            strParams[0] = userName;
            strParams[1] = userCompany;
            strParams[2] = userMail;
            strParams[3] = ""; // unused field
            strParams[4] = strTranslation;
            strParams[5] = applicationId.ToString();
            strParams[6] = strOrigTranslation;
            strParams[7] = strLanguageName;
            strParams[8] = nId.ToString();
            strParams[9] = strMdbName;
            strParams[10] = strTableNumber;
            return (proxy.UploadTranslation(logonName, passwordSha, strParams, 10) == 0);
        }


        /// <summary>
        /// Returns false when not connected or when no image folder is known for the translator;
        /// either way the caller keeps the edit pending. Other types, and super tooltips without an
        /// existing image file behind their "&lt;P&gt;" token, return true and leave the text
        /// unchanged. Otherwise the image is copied into the image folder under a fixed name, the
        /// text and the local translation are rewritten to that name, and the file is uploaded.
        /// </summary>
        public static bool MoveAndUploadSuperToolTipImage(int translatorId, int applicationId, int automationId, string strMdbName, TranslationTypeCs type, ref string strTranslation)
        {
            if (!isConnected)
            {
                return false;
            }
            if (type != TranslationTypeCs.eSuperTooltips)
            {
                return true;
            }

            string strImagePath = SuperTooltipData.ExtractToken(strTranslation, "<P>");
            if (String.IsNullOrEmpty(strImagePath) || !File.Exists(strImagePath))
            {
                return true;
            }

            string strImagesPath = SuperTooltipData.GetSTTImagesPath(translatorId);
            if (String.IsNullOrEmpty(strImagesPath))
                return false;

            // Copy image.
            string strAlternateName = "tooltip" + automationId + Path.GetExtension(strImagePath);
            string strNewImagePath = System.IO.Path.Combine(strImagesPath, strAlternateName);
            File.Copy(strImagePath, strNewImagePath, true);

            strTranslation = strTranslation.Replace(strImagePath, Path.GetFileName(strAlternateName));
            StringTranslatorCs translator = StringTranslatorCs.GetInstance(translatorId);
            translator.UpdateTranslation(TranslationTypeCs.eSuperTooltips, automationId, strTranslation);

            // For svc upload.
            FileInfo fileInfo = new FileInfo(strImagePath);
            // The bytes are read from the source image, not from the copy. ReadFully leaves the
            // stream open, so it is closed here.
            FileStream fileStream = fileInfo.OpenRead();
            Fisier fisier = new Fisier();
            fisier.Content = ReadFully(fileStream);
            fileStream.Close();

            // Path on svc server.
            string strPath = "Tooltips\\" + Path.GetFileName(strImagesPath) + "\\" + strAlternateName;

            proxy.AddFile(logonName, passwordSha, applicationId, strPath, fisier);

            return true;
        }

        /// <summary>
        /// Copies the stream in 16 KB chunks until Read returns 0. It does not close the stream. On
        /// an exception it shows the message and returns null.
        /// </summary>
        public static byte[] ReadFully(FileStream input)
        {
            try
            {
                byte[] buffer = new byte[16 * 1024];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
            return null;
        }
    }
}
