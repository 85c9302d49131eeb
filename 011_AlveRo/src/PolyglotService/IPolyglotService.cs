namespace AlveRo.PolyglotService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PolyglotService.IPolyglotService")]
    public interface IPolyglotService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UserLoginTest", ReplyAction="http://tempuri.org/IPolyglotService/UserLoginTestResponse")]
        int UserLoginTest(string crtUser, string crtPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UserLoginTest", ReplyAction="http://tempuri.org/IPolyglotService/UserLoginTestResponse")]
        System.Threading.Tasks.Task<int> UserLoginTestAsync(string crtUser, string crtPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserList", ReplyAction="http://tempuri.org/IPolyglotService/GetUserListResponse")]
        string[] GetUserList(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserList", ReplyAction="http://tempuri.org/IPolyglotService/GetUserListResponse")]
        System.Threading.Tasks.Task<string[]> GetUserListAsync(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteUser", ReplyAction="http://tempuri.org/IPolyglotService/DeleteUserResponse")]
        int DeleteUser(string admUser, string admPass, string UserToRemove);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteUser", ReplyAction="http://tempuri.org/IPolyglotService/DeleteUserResponse")]
        System.Threading.Tasks.Task<int> DeleteUserAsync(string admUser, string admPass, string UserToRemove);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CreateUser", ReplyAction="http://tempuri.org/IPolyglotService/CreateUserResponse")]
        bool CreateUser(string admUser, string admPass, string newUser, string newPass, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CreateUser", ReplyAction="http://tempuri.org/IPolyglotService/CreateUserResponse")]
        System.Threading.Tasks.Task<bool> CreateUserAsync(string admUser, string admPass, string newUser, string newPass, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserInfo", ReplyAction="http://tempuri.org/IPolyglotService/GetUserInfoResponse")]
        UserInfo GetUserInfo(string strUser, string strPass, string RequestedUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserInfo", ReplyAction="http://tempuri.org/IPolyglotService/GetUserInfoResponse")]
        System.Threading.Tasks.Task<UserInfo> GetUserInfoAsync(string strUser, string strPass, string RequestedUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SetUserInfo", ReplyAction="http://tempuri.org/IPolyglotService/SetUserInfoResponse")]
        bool SetUserInfo(string admUser, string admPass, string User, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SetUserInfo", ReplyAction="http://tempuri.org/IPolyglotService/SetUserInfoResponse")]
        System.Threading.Tasks.Task<bool> SetUserInfoAsync(string admUser, string admPass, string User, UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ResetUserPass", ReplyAction="http://tempuri.org/IPolyglotService/ResetUserPassResponse")]
        bool ResetUserPass(string strUser, string strPass, string newPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ResetUserPass", ReplyAction="http://tempuri.org/IPolyglotService/ResetUserPassResponse")]
        System.Threading.Tasks.Task<bool> ResetUserPassAsync(string strUser, string strPass, string newPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetMDBFiles", ReplyAction="http://tempuri.org/IPolyglotService/GetMDBFilesResponse")]
        MDBFile[] GetMDBFiles(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetMDBFiles", ReplyAction="http://tempuri.org/IPolyglotService/GetMDBFilesResponse")]
        System.Threading.Tasks.Task<MDBFile[]> GetMDBFilesAsync(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddPermission", ReplyAction="http://tempuri.org/IPolyglotService/AddPermissionResponse")]
        bool AddPermission(string admUser, string admPass, string User, Permission perm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddPermission", ReplyAction="http://tempuri.org/IPolyglotService/AddPermissionResponse")]
        System.Threading.Tasks.Task<bool> AddPermissionAsync(string admUser, string admPass, string User, Permission perm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/RemPermission", ReplyAction="http://tempuri.org/IPolyglotService/RemPermissionResponse")]
        bool RemPermission(string admUser, string admPass, string User, Permission perm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/RemPermission", ReplyAction="http://tempuri.org/IPolyglotService/RemPermissionResponse")]
        System.Threading.Tasks.Task<bool> RemPermissionAsync(string admUser, string admPass, string User, Permission perm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetPermissions", ReplyAction="http://tempuri.org/IPolyglotService/GetPermissionsResponse")]
        Permission[] GetPermissions(string strUser, string strPass, string RequestedUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetPermissions", ReplyAction="http://tempuri.org/IPolyglotService/GetPermissionsResponse")]
        System.Threading.Tasks.Task<Permission[]> GetPermissionsAsync(string strUser, string strPass, string RequestedUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetAllColumns", ReplyAction="http://tempuri.org/IPolyglotService/GetAllColumnsResponse")]
        string[] GetAllColumns(string dbName, string dbTable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetAllColumns", ReplyAction="http://tempuri.org/IPolyglotService/GetAllColumnsResponse")]
        System.Threading.Tasks.Task<string[]> GetAllColumnsAsync(string dbName, string dbTable);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserPref", ReplyAction="http://tempuri.org/IPolyglotService/GetUserPrefResponse")]
        UserPref GetUserPref(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserPref", ReplyAction="http://tempuri.org/IPolyglotService/GetUserPrefResponse")]
        System.Threading.Tasks.Task<UserPref> GetUserPrefAsync(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SetUserPref", ReplyAction="http://tempuri.org/IPolyglotService/SetUserPrefResponse")]
        void SetUserPref(string strUser, string strPass, UserPref NewUserPref);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SetUserPref", ReplyAction="http://tempuri.org/IPolyglotService/SetUserPrefResponse")]
        System.Threading.Tasks.Task SetUserPrefAsync(string strUser, string strPass, UserPref NewUserPref);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetLastQuerysId", ReplyAction="http://tempuri.org/IPolyglotService/GetLastQuerysIdResponse")]
        LastQueryId GetLastQuerysId(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetLastQuerysId", ReplyAction="http://tempuri.org/IPolyglotService/GetLastQuerysIdResponse")]
        System.Threading.Tasks.Task<LastQueryId> GetLastQuerysIdAsync(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SetLastQuerysId", ReplyAction="http://tempuri.org/IPolyglotService/SetLastQuerysIdResponse")]
        bool SetLastQuerysId(string strUser, string strPass, LastQueryId LastQuery);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SetLastQuerysId", ReplyAction="http://tempuri.org/IPolyglotService/SetLastQuerysIdResponse")]
        System.Threading.Tasks.Task<bool> SetLastQuerysIdAsync(string strUser, string strPass, LastQueryId LastQuery);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SkipQueryId", ReplyAction="http://tempuri.org/IPolyglotService/SkipQueryIdResponse")]
        bool SkipQueryId(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SkipQueryId", ReplyAction="http://tempuri.org/IPolyglotService/SkipQueryIdResponse")]
        System.Threading.Tasks.Task<bool> SkipQueryIdAsync(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ResetSkippedStrings", ReplyAction="http://tempuri.org/IPolyglotService/ResetSkippedStringsResponse")]
        bool ResetSkippedStrings(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ResetSkippedStrings", ReplyAction="http://tempuri.org/IPolyglotService/ResetSkippedStringsResponse")]
        System.Threading.Tasks.Task<bool> ResetSkippedStringsAsync(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetSkippedStringsNb", ReplyAction="http://tempuri.org/IPolyglotService/GetSkippedStringsNbResponse")]
        int GetSkippedStringsNb(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, string ProjName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetSkippedStringsNb", ReplyAction="http://tempuri.org/IPolyglotService/GetSkippedStringsNbResponse")]
        System.Threading.Tasks.Task<int> GetSkippedStringsNbAsync(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, string ProjName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUntranslatedStringsNb", ReplyAction="http://tempuri.org/IPolyglotService/GetUntranslatedStringsNbResponse")]
        int GetUntranslatedStringsNb(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, QueryData qd, string ProjName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUntranslatedStringsNb", ReplyAction="http://tempuri.org/IPolyglotService/GetUntranslatedStringsNbResponse")]
        System.Threading.Tasks.Task<int> GetUntranslatedStringsNbAsync(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, QueryData qd, string ProjName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStringToTranslate", ReplyAction="http://tempuri.org/IPolyglotService/GetStringToTranslateResponse")]
        TriString GetStringToTranslate(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, string AltDbFromCol, QueryData qd, string ProjName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStringToTranslate", ReplyAction="http://tempuri.org/IPolyglotService/GetStringToTranslateResponse")]
        System.Threading.Tasks.Task<TriString> GetStringToTranslateAsync(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, string AltDbFromCol, QueryData qd, string ProjName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/FindString", ReplyAction="http://tempuri.org/IPolyglotService/FindStringResponse")]
        FindResults FindString(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, string FromSubstring, int SearchType, QueryData qd, int ToGet, int ToSkip, bool bIncludeNotTransl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/FindString", ReplyAction="http://tempuri.org/IPolyglotService/FindStringResponse")]
        System.Threading.Tasks.Task<FindResults> FindStringAsync(string strUser, string strPass, string DbName, string DbTable, string DbFromCol, string DbToCol, string FromSubstring, int SearchType, QueryData qd, int ToGet, int ToSkip, bool bIncludeNotTransl);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UpdateMDB", ReplyAction="http://tempuri.org/IPolyglotService/UpdateMDBResponse")]
        Suggestions UpdateMDB(string strUser, string strPass, Permission perm, string Table, string SourceCol, string DestCol, string SourceValue, string DestValue, QueryData qd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UpdateMDB", ReplyAction="http://tempuri.org/IPolyglotService/UpdateMDBResponse")]
        System.Threading.Tasks.Task<Suggestions> UpdateMDBAsync(string strUser, string strPass, Permission perm, string Table, string SourceCol, string DestCol, string SourceValue, string DestValue, QueryData qd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UpdateMDB2", ReplyAction="http://tempuri.org/IPolyglotService/UpdateMDB2Response")]
        int UpdateMDB2(string strUser, string strPass, Permission perm, string Table, string SourceCol, string DestCol, Suggestions suggs, QueryData qd, bool EmptySlotsOnly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UpdateMDB2", ReplyAction="http://tempuri.org/IPolyglotService/UpdateMDB2Response")]
        System.Threading.Tasks.Task<int> UpdateMDB2Async(string strUser, string strPass, Permission perm, string Table, string SourceCol, string DestCol, Suggestions suggs, QueryData qd, bool EmptySlotsOnly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UploadTranslation", ReplyAction="http://tempuri.org/IPolyglotService/UploadTranslationResponse")]
        int UploadTranslation(string strUser, string strPass, string[] arStr, int nCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UploadTranslation", ReplyAction="http://tempuri.org/IPolyglotService/UploadTranslationResponse")]
        System.Threading.Tasks.Task<int> UploadTranslationAsync(string strUser, string strPass, string[] arStr, int nCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CloseMDBS", ReplyAction="http://tempuri.org/IPolyglotService/CloseMDBSResponse")]
        bool CloseMDBS();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CloseMDBS", ReplyAction="http://tempuri.org/IPolyglotService/CloseMDBSResponse")]
        System.Threading.Tasks.Task<bool> CloseMDBSAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendUserDetailsEmail", ReplyAction="http://tempuri.org/IPolyglotService/SendUserDetailsEmailResponse")]
        bool SendUserDetailsEmail(string admUser, string admPass, string User);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendUserDetailsEmail", ReplyAction="http://tempuri.org/IPolyglotService/SendUserDetailsEmailResponse")]
        System.Threading.Tasks.Task<bool> SendUserDetailsEmailAsync(string admUser, string admPass, string User);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendTranslationRequestsEmail", ReplyAction="http://tempuri.org/IPolyglotService/SendTranslationRequestsEmailResponse")]
        string SendTranslationRequestsEmail(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendTranslationRequestsEmail", ReplyAction="http://tempuri.org/IPolyglotService/SendTranslationRequestsEmailResponse")]
        System.Threading.Tasks.Task<string> SendTranslationRequestsEmailAsync(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DebugTest", ReplyAction="http://tempuri.org/IPolyglotService/DebugTestResponse")]
        string DebugTest(string strTest1, string strTest2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DebugTest", ReplyAction="http://tempuri.org/IPolyglotService/DebugTestResponse")]
        System.Threading.Tasks.Task<string> DebugTestAsync(string strTest1, string strTest2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ChangeRecord", ReplyAction="http://tempuri.org/IPolyglotService/ChangeRecordResponse")]
        Suggestions ChangeRecord(string strUser, string strPass, string dbname, string dbtable, string dbcol1, string dbcol2, FindResult[] records, bool bFindSugg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ChangeRecord", ReplyAction="http://tempuri.org/IPolyglotService/ChangeRecordResponse")]
        System.Threading.Tasks.Task<Suggestions> ChangeRecordAsync(string strUser, string strPass, string dbname, string dbtable, string dbcol1, string dbcol2, FindResult[] records, bool bFindSugg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetTranslationReq", ReplyAction="http://tempuri.org/IPolyglotService/GetTranslationReqResponse")]
        RecentTRQ GetTranslationReq(string strUser, string strPass, string RequestedUser, string Filter, bool bDistinct, int toGet, int toSkip);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetTranslationReq", ReplyAction="http://tempuri.org/IPolyglotService/GetTranslationReqResponse")]
        System.Threading.Tasks.Task<RecentTRQ> GetTranslationReqAsync(string strUser, string strPass, string RequestedUser, string Filter, bool bDistinct, int toGet, int toSkip);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DelTranslationReq", ReplyAction="http://tempuri.org/IPolyglotService/DelTranslationReqResponse")]
        int DelTranslationReq(string strUser, string strPass, int[] reqIdList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DelTranslationReq", ReplyAction="http://tempuri.org/IPolyglotService/DelTranslationReqResponse")]
        System.Threading.Tasks.Task<int> DelTranslationReqAsync(string strUser, string strPass, int[] reqIdList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DelTranslationReq2", ReplyAction="http://tempuri.org/IPolyglotService/DelTranslationReq2Response")]
        int DelTranslationReq2(string strUser, string strPass, int appId, string Filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DelTranslationReq2", ReplyAction="http://tempuri.org/IPolyglotService/DelTranslationReq2Response")]
        System.Threading.Tasks.Task<int> DelTranslationReq2Async(string strUser, string strPass, int appId, string Filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UpdateTranslationReq", ReplyAction="http://tempuri.org/IPolyglotService/UpdateTranslationReqResponse")]
        int UpdateTranslationReq(string strUser, string strPass, TranslationInfoShort[] reqList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/UpdateTranslationReq", ReplyAction="http://tempuri.org/IPolyglotService/UpdateTranslationReqResponse")]
        System.Threading.Tasks.Task<int> UpdateTranslationReqAsync(string strUser, string strPass, TranslationInfoShort[] reqList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ForgotPassword", ReplyAction="http://tempuri.org/IPolyglotService/ForgotPasswordResponse")]
        bool ForgotPassword(string userEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ForgotPassword", ReplyAction="http://tempuri.org/IPolyglotService/ForgotPasswordResponse")]
        System.Threading.Tasks.Task<bool> ForgotPasswordAsync(string userEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserNamesList", ReplyAction="http://tempuri.org/IPolyglotService/GetUserNamesListResponse")]
        string[] GetUserNamesList(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUserNamesList", ReplyAction="http://tempuri.org/IPolyglotService/GetUserNamesListResponse")]
        System.Threading.Tasks.Task<string[]> GetUserNamesListAsync(string strUser, string strPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsLeftovers", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsLeftoversResponse")]
        TrStats[] GetStatsLeftovers(string strUser, string strPass, string dbname);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsLeftovers", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsLeftoversResponse")]
        System.Threading.Tasks.Task<TrStats[]> GetStatsLeftoversAsync(string strUser, string strPass, string dbname);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUpdatedTrStats", ReplyAction="http://tempuri.org/IPolyglotService/GetUpdatedTrStatsResponse")]
        TrStats[] GetUpdatedTrStats(string strUser, string strPass, int SrcType, int SrcID, int LangID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUpdatedTrStats", ReplyAction="http://tempuri.org/IPolyglotService/GetUpdatedTrStatsResponse")]
        System.Threading.Tasks.Task<TrStats[]> GetUpdatedTrStatsAsync(string strUser, string strPass, int SrcType, int SrcID, int LangID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsRecent", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsRecentResponse")]
        TrStats2[] GetStatsRecent(string strUser, string strPass, string dbname, int nbDays);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsRecent", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsRecentResponse")]
        System.Threading.Tasks.Task<TrStats2[]> GetStatsRecentAsync(string strUser, string strPass, string dbname, int nbDays);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsHistory", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsHistoryResponse")]
        TrStats3[] GetStatsHistory(string strUser, string strPass, string dbname);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsHistory", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsHistoryResponse")]
        System.Threading.Tasks.Task<TrStats3[]> GetStatsHistoryAsync(string strUser, string strPass, string dbname);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendReportsEmails", ReplyAction="http://tempuri.org/IPolyglotService/SendReportsEmailsResponse")]
        string SendReportsEmails(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendReportsEmails", ReplyAction="http://tempuri.org/IPolyglotService/SendReportsEmailsResponse")]
        System.Threading.Tasks.Task<string> SendReportsEmailsAsync(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendDocumentReportsEmails", ReplyAction="http://tempuri.org/IPolyglotService/SendDocumentReportsEmailsResponse")]
        string SendDocumentReportsEmails(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/SendDocumentReportsEmails", ReplyAction="http://tempuri.org/IPolyglotService/SendDocumentReportsEmailsResponse")]
        System.Threading.Tasks.Task<string> SendDocumentReportsEmailsAsync(string admUser, string admPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/NotifyUsersByEmail", ReplyAction="http://tempuri.org/IPolyglotService/NotifyUsersByEmailResponse")]
        string NotifyUsersByEmail(string admUser, string admPass, string[] users, string subject, string message, bool isHtmlContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/NotifyUsersByEmail", ReplyAction="http://tempuri.org/IPolyglotService/NotifyUsersByEmailResponse")]
        System.Threading.Tasks.Task<string> NotifyUsersByEmailAsync(string admUser, string admPass, string[] users, string subject, string message, bool isHtmlContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsLeftoversForAs", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsLeftoversForAsResponse")]
        TrStats GetStatsLeftoversForAs(string strUser, string strPass, string Language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsLeftoversForAs", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsLeftoversForAsResponse")]
        System.Threading.Tasks.Task<TrStats> GetStatsLeftoversForAsAsync(string strUser, string strPass, string Language);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsForUser", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsForUserResponse")]
        TrStatsUR[] GetStatsForUser(string strUser, string strPass, string strReqUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetStatsForUser", ReplyAction="http://tempuri.org/IPolyglotService/GetStatsForUserResponse")]
        System.Threading.Tasks.Task<TrStatsUR[]> GetStatsForUserAsync(string strUser, string strPass, string strReqUser);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/HistoryDump", ReplyAction="http://tempuri.org/IPolyglotService/HistoryDumpResponse")]
        string HistoryDump(string HistoryDumpPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/HistoryDump", ReplyAction="http://tempuri.org/IPolyglotService/HistoryDumpResponse")]
        System.Threading.Tasks.Task<string> HistoryDumpAsync(string HistoryDumpPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetTranslation", ReplyAction="http://tempuri.org/IPolyglotService/GetTranslationResponse")]
        string GetTranslation(string strUser, string strPass, string[] arStr, int nCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetTranslation", ReplyAction="http://tempuri.org/IPolyglotService/GetTranslationResponse")]
        System.Threading.Tasks.Task<string> GetTranslationAsync(string strUser, string strPass, string[] arStr, int nCount);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CreateDocPack", ReplyAction="http://tempuri.org/IPolyglotService/CreateDocPackResponse")]
        int CreateDocPack(string admUser, string admPass, DocPack docPack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CreateDocPack", ReplyAction="http://tempuri.org/IPolyglotService/CreateDocPackResponse")]
        System.Threading.Tasks.Task<int> CreateDocPackAsync(string admUser, string admPass, DocPack docPack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteDocPack", ReplyAction="http://tempuri.org/IPolyglotService/DeleteDocPackResponse")]
        int DeleteDocPack(string admUser, string admPass, int DocPackID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteDocPack", ReplyAction="http://tempuri.org/IPolyglotService/DeleteDocPackResponse")]
        System.Threading.Tasks.Task<int> DeleteDocPackAsync(string admUser, string admPass, int DocPackID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/EditDocPack", ReplyAction="http://tempuri.org/IPolyglotService/EditDocPackResponse")]
        int EditDocPack(string admUser, string admPass, DocPack docPack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/EditDocPack", ReplyAction="http://tempuri.org/IPolyglotService/EditDocPackResponse")]
        System.Threading.Tasks.Task<int> EditDocPackAsync(string admUser, string admPass, DocPack docPack);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetAllDocPacks", ReplyAction="http://tempuri.org/IPolyglotService/GetAllDocPacksResponse")]
        DocPack[] GetAllDocPacks(string user, string pass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetAllDocPacks", ReplyAction="http://tempuri.org/IPolyglotService/GetAllDocPacksResponse")]
        System.Threading.Tasks.Task<DocPack[]> GetAllDocPacksAsync(string user, string pass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetAllDocInfos", ReplyAction="http://tempuri.org/IPolyglotService/GetAllDocInfosResponse")]
        DocInfo[] GetAllDocInfos(string user, string pass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetAllDocInfos", ReplyAction="http://tempuri.org/IPolyglotService/GetAllDocInfosResponse")]
        System.Threading.Tasks.Task<DocInfo[]> GetAllDocInfosAsync(string user, string pass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddDocument", ReplyAction="http://tempuri.org/IPolyglotService/AddDocumentResponse")]
        DocInfo AddDocument(string admUser, string admPass, int DocPackID, string DocName, int DocType, Fisier file);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddDocument", ReplyAction="http://tempuri.org/IPolyglotService/AddDocumentResponse")]
        System.Threading.Tasks.Task<DocInfo> AddDocumentAsync(string admUser, string admPass, int DocPackID, string DocName, int DocType, Fisier file);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddFile", ReplyAction="http://tempuri.org/IPolyglotService/AddFileResponse")]
        bool AddFile(string user, string pass, int AppID, string Path, Fisier file);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddFile", ReplyAction="http://tempuri.org/IPolyglotService/AddFileResponse")]
        System.Threading.Tasks.Task<bool> AddFileAsync(string user, string pass, int AppID, string Path, Fisier file);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteDoc", ReplyAction="http://tempuri.org/IPolyglotService/DeleteDocResponse")]
        int DeleteDoc(string admUser, string admPass, int DocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteDoc", ReplyAction="http://tempuri.org/IPolyglotService/DeleteDocResponse")]
        System.Threading.Tasks.Task<int> DeleteDocAsync(string admUser, string admPass, int DocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/LoadTRU", ReplyAction="http://tempuri.org/IPolyglotService/LoadTRUResponse")]
        int LoadTRU(string admUser, string admPass, TRU[] truInput, int AppID, int TRUFormat);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/LoadTRU", ReplyAction="http://tempuri.org/IPolyglotService/LoadTRUResponse")]
        System.Threading.Tasks.Task<int> LoadTRUAsync(string admUser, string admPass, TRU[] truInput, int AppID, int TRUFormat);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUpdatedDocInfo", ReplyAction="http://tempuri.org/IPolyglotService/GetUpdatedDocInfoResponse")]
        DocInfo GetUpdatedDocInfo(string admUser, string admPass, int DocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUpdatedDocInfo", ReplyAction="http://tempuri.org/IPolyglotService/GetUpdatedDocInfoResponse")]
        System.Threading.Tasks.Task<DocInfo> GetUpdatedDocInfoAsync(string admUser, string admPass, int DocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUpdatedDocPack", ReplyAction="http://tempuri.org/IPolyglotService/GetUpdatedDocPackResponse")]
        DocInfo[] GetUpdatedDocPack(string user, string pass, int dpID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetUpdatedDocPack", ReplyAction="http://tempuri.org/IPolyglotService/GetUpdatedDocPackResponse")]
        System.Threading.Tasks.Task<DocInfo[]> GetUpdatedDocPackAsync(string user, string pass, int dpID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DownloadDoc", ReplyAction="http://tempuri.org/IPolyglotService/DownloadDocResponse")]
        string DownloadDoc(string user, string pass, int FileType, int SrcType, int SrcID, int LangID, bool bIgnoreES);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DownloadDoc", ReplyAction="http://tempuri.org/IPolyglotService/DownloadDocResponse")]
        System.Threading.Tasks.Task<string> DownloadDocAsync(string user, string pass, int FileType, int SrcType, int SrcID, int LangID, bool bIgnoreES);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/PreviewDoc", ReplyAction="http://tempuri.org/IPolyglotService/PreviewDocResponse")]
        string PreviewDoc(string user, string pass, int DocID, int LangID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/PreviewDoc", ReplyAction="http://tempuri.org/IPolyglotService/PreviewDocResponse")]
        System.Threading.Tasks.Task<string> PreviewDocAsync(string user, string pass, int DocID, int LangID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetDocStringsToTraslate", ReplyAction="http://tempuri.org/IPolyglotService/GetDocStringsToTraslateResponse")]
        DocString[] GetDocStringsToTraslate(string user, string pass, int DocID, int LangID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetDocStringsToTraslate", ReplyAction="http://tempuri.org/IPolyglotService/GetDocStringsToTraslateResponse")]
        System.Threading.Tasks.Task<DocString[]> GetDocStringsToTraslateAsync(string user, string pass, int DocID, int LangID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/AddDocTRQResponse")]
        int AddDocTRQ(string user, string pass, DocString ds, int DocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/AddDocTRQResponse")]
        System.Threading.Tasks.Task<int> AddDocTRQAsync(string user, string pass, DocString ds, int DocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetDocTRQList", ReplyAction="http://tempuri.org/IPolyglotService/GetDocTRQListResponse")]
        DocTRQ[] GetDocTRQList(string user, string pass, string sqlFilter, string textFilter, int AppId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetDocTRQList", ReplyAction="http://tempuri.org/IPolyglotService/GetDocTRQListResponse")]
        System.Threading.Tasks.Task<DocTRQ[]> GetDocTRQListAsync(string user, string pass, string sqlFilter, string textFilter, int AppId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ApproveDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/ApproveDocTRQResponse")]
        bool ApproveDocTRQ(string admUser, string admPass, int[] docTRQids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ApproveDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/ApproveDocTRQResponse")]
        System.Threading.Tasks.Task<bool> ApproveDocTRQAsync(string admUser, string admPass, int[] docTRQids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/DeleteDocTRQResponse")]
        bool DeleteDocTRQ(string admUser, string admPass, int[] docTRQids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeleteDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/DeleteDocTRQResponse")]
        System.Threading.Tasks.Task<bool> DeleteDocTRQAsync(string admUser, string admPass, int[] docTRQids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/EditDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/EditDocTRQResponse")]
        bool EditDocTRQ(string admUser, string admPass, System.Collections.Generic.Dictionary<int, string> docTRQids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/EditDocTRQ", ReplyAction="http://tempuri.org/IPolyglotService/EditDocTRQResponse")]
        System.Threading.Tasks.Task<bool> EditDocTRQAsync(string admUser, string admPass, System.Collections.Generic.Dictionary<int, string> docTRQids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ReuseTranslations", ReplyAction="http://tempuri.org/IPolyglotService/ReuseTranslationsResponse")]
        int ReuseTranslations(string admUser, string admPass, int DocPackId, int LangId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ReuseTranslations", ReplyAction="http://tempuri.org/IPolyglotService/ReuseTranslationsResponse")]
        System.Threading.Tasks.Task<int> ReuseTranslationsAsync(string admUser, string admPass, int DocPackId, int LangId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/FindDocString", ReplyAction="http://tempuri.org/IPolyglotService/FindDocStringResponse")]
        FindResults FindDocString(string strUser, string strPass, int idDocPack, string DbFromCol, string DbToCol, string FromSubstring, int SearchType, int ToGet, int ToSkip);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/FindDocString", ReplyAction="http://tempuri.org/IPolyglotService/FindDocStringResponse")]
        System.Threading.Tasks.Task<FindResults> FindDocStringAsync(string strUser, string strPass, int idDocPack, string DbFromCol, string DbToCol, string FromSubstring, int SearchType, int ToGet, int ToSkip);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ChangeDocRecords", ReplyAction="http://tempuri.org/IPolyglotService/ChangeDocRecordsResponse")]
        int ChangeDocRecords(string strUser, string strPass, string dbcol1, string dbcol2, FindResult[] records);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/ChangeDocRecords", ReplyAction="http://tempuri.org/IPolyglotService/ChangeDocRecordsResponse")]
        System.Threading.Tasks.Task<int> ChangeDocRecordsAsync(string strUser, string strPass, string dbcol1, string dbcol2, FindResult[] records);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddDocumentByPath", ReplyAction="http://tempuri.org/IPolyglotService/AddDocumentByPathResponse")]
        DocInfo AddDocumentByPath(string admUser, string admPass, int DocPackID, string FolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/AddDocumentByPath", ReplyAction="http://tempuri.org/IPolyglotService/AddDocumentByPathResponse")]
        System.Threading.Tasks.Task<DocInfo> AddDocumentByPathAsync(string admUser, string admPass, int DocPackID, string FolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetBingAcessToken", ReplyAction="http://tempuri.org/IPolyglotService/GetBingAcessTokenResponse")]
        AdmAccessToken GetBingAcessToken(string strUser, string strPass, string clientId, string clientSecret);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/GetBingAcessToken", ReplyAction="http://tempuri.org/IPolyglotService/GetBingAcessTokenResponse")]
        System.Threading.Tasks.Task<AdmAccessToken> GetBingAcessTokenAsync(string strUser, string strPass, string clientId, string clientSecret);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CalculateSHA1Hash", ReplyAction="http://tempuri.org/IPolyglotService/CalculateSHA1HashResponse")]
        string CalculateSHA1Hash(string input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/CalculateSHA1Hash", ReplyAction="http://tempuri.org/IPolyglotService/CalculateSHA1HashResponse")]
        System.Threading.Tasks.Task<string> CalculateSHA1HashAsync(string input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeeplTranslation", ReplyAction="http://tempuri.org/IPolyglotService/DeeplTranslationResponse")]
        string DeeplTranslation(string strUser, string strPass, string input, string srcLang, string destLang, string tagHandling, bool splitSentences, bool keepFormating);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeeplTranslation", ReplyAction="http://tempuri.org/IPolyglotService/DeeplTranslationResponse")]
        System.Threading.Tasks.Task<string> DeeplTranslationAsync(string strUser, string strPass, string input, string srcLang, string destLang, string tagHandling, bool splitSentences, bool keepFormating);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeeplTranslation2", ReplyAction="http://tempuri.org/IPolyglotService/DeeplTranslation2Response")]
        string DeeplTranslation2(string strUser, string strPass, string[] inputSentences, string srcLang, string destLang, string tagHandling, bool splitSentences, bool keepFormating);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/DeeplTranslation2", ReplyAction="http://tempuri.org/IPolyglotService/DeeplTranslation2Response")]
        System.Threading.Tasks.Task<string> DeeplTranslation2Async(string strUser, string strPass, string[] inputSentences, string srcLang, string destLang, string tagHandling, bool splitSentences, bool keepFormating);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/BingTranslation", ReplyAction="http://tempuri.org/IPolyglotService/BingTranslationResponse")]
        string BingTranslation(string strUser, string strPass, string input, string[] inputSentences, string srcLang, string destLang, string param1, string param2, string param3);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolyglotService/BingTranslation", ReplyAction="http://tempuri.org/IPolyglotService/BingTranslationResponse")]
        System.Threading.Tasks.Task<string> BingTranslationAsync(string strUser, string strPass, string input, string[] inputSentences, string srcLang, string destLang, string param1, string param2, string param3);
    }
}
