using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace AlveRo.PolyglotService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TRU", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TRU : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string DestField;

        [OptionalField]
        private int LgDestField;

        [OptionalField]
        private int LgSrcField;

        [OptionalField]
        private string SrcField;

        [OptionalField]
        private int StringIDField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string Dest
        {
            get
            {
                return this.DestField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DestField, value) != true))
                    {
                    this.DestField = value;
                    this.RaisePropertyChanged("Dest");
                }
            }
        }

        [DataMember]
        public int LgDest
        {
            get
            {
                return this.LgDestField;
            }
            set
            {
                if ((this.LgDestField.Equals(value) != true))
                    {
                    this.LgDestField = value;
                    this.RaisePropertyChanged("LgDest");
                }
            }
        }

        [DataMember]
        public int LgSrc
        {
            get
            {
                return this.LgSrcField;
            }
            set
            {
                if ((this.LgSrcField.Equals(value) != true))
                    {
                    this.LgSrcField = value;
                    this.RaisePropertyChanged("LgSrc");
                }
            }
        }

        [DataMember]
        public string Src
        {
            get
            {
                return this.SrcField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SrcField, value) != true))
                    {
                    this.SrcField = value;
                    this.RaisePropertyChanged("Src");
                }
            }
        }

        [DataMember]
        public int StringID
        {
            get
            {
                return this.StringIDField;
            }
            set
            {
                if ((this.StringIDField.Equals(value) != true))
                    {
                    this.StringIDField = value;
                    this.RaisePropertyChanged("StringID");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}




namespace AlveRo.PolyglotService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="DocString", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class DocString : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private int DocTypeField;

        [OptionalField]
        private int LangIDField;

        [OptionalField]
        private string ShortField;

        [OptionalField]
        private int StringIDField;

        [OptionalField]
        private string TextField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public int DocType
        {
            get
            {
                return this.DocTypeField;
            }
            set
            {
                if ((this.DocTypeField.Equals(value) != true))
                    {
                    this.DocTypeField = value;
                    this.RaisePropertyChanged("DocType");
                }
            }
        }

        [DataMember]
        public int LangID
        {
            get
            {
                return this.LangIDField;
            }
            set
            {
                if ((this.LangIDField.Equals(value) != true))
                    {
                    this.LangIDField = value;
                    this.RaisePropertyChanged("LangID");
                }
            }
        }

        [DataMember]
        public string Short
        {
            get
            {
                return this.ShortField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ShortField, value) != true))
                    {
                    this.ShortField = value;
                    this.RaisePropertyChanged("Short");
                }
            }
        }

        [DataMember]
        public int StringID
        {
            get
            {
                return this.StringIDField;
            }
            set
            {
                if ((this.StringIDField.Equals(value) != true))
                    {
                    this.StringIDField = value;
                    this.RaisePropertyChanged("StringID");
                }
            }
        }

        [DataMember]
        public string Text
        {
            get
            {
                return this.TextField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TextField, value) != true))
                    {
                    this.TextField = value;
                    this.RaisePropertyChanged("Text");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}




namespace AlveRo.PolyglotService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="DocTRQ", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class DocTRQ : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string DateReceivedField;

        [OptionalField]
        private int DocIDField;

        [OptionalField]
        private int LangField;

        [OptionalField]
        private string LangNameField;

        [OptionalField]
        private string OrigStringField;

        [OptionalField]
        private int RequestIDField;

        [OptionalField]
        private string ShortTranslField;

        [OptionalField]
        private int StatusField;

        [OptionalField]
        private string StatusNameField;

        [OptionalField]
        private int StringIDField;

        [OptionalField]
        private string TranslStringField;

        [OptionalField]
        private string UserNameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string DateReceived
        {
            get
            {
                return this.DateReceivedField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DateReceivedField, value) != true))
                    {
                    this.DateReceivedField = value;
                    this.RaisePropertyChanged("DateReceived");
                }
            }
        }

        [DataMember]
        public int DocID
        {
            get
            {
                return this.DocIDField;
            }
            set
            {
                if ((this.DocIDField.Equals(value) != true))
                    {
                    this.DocIDField = value;
                    this.RaisePropertyChanged("DocID");
                }
            }
        }

        [DataMember]
        public int Lang
        {
            get
            {
                return this.LangField;
            }
            set
            {
                if ((this.LangField.Equals(value) != true))
                    {
                    this.LangField = value;
                    this.RaisePropertyChanged("Lang");
                }
            }
        }

        [DataMember]
        public string LangName
        {
            get
            {
                return this.LangNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.LangNameField, value) != true))
                    {
                    this.LangNameField = value;
                    this.RaisePropertyChanged("LangName");
                }
            }
        }

        [DataMember]
        public string OrigString
        {
            get
            {
                return this.OrigStringField;
            }
            set
            {
                if ((object.ReferenceEquals(this.OrigStringField, value) != true))
                    {
                    this.OrigStringField = value;
                    this.RaisePropertyChanged("OrigString");
                }
            }
        }

        [DataMember]
        public int RequestID
        {
            get
            {
                return this.RequestIDField;
            }
            set
            {
                if ((this.RequestIDField.Equals(value) != true))
                    {
                    this.RequestIDField = value;
                    this.RaisePropertyChanged("RequestID");
                }
            }
        }

        [DataMember]
        public string ShortTransl
        {
            get
            {
                return this.ShortTranslField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ShortTranslField, value) != true))
                    {
                    this.ShortTranslField = value;
                    this.RaisePropertyChanged("ShortTransl");
                }
            }
        }

        [DataMember]
        public int Status
        {
            get
            {
                return this.StatusField;
            }
            set
            {
                if ((this.StatusField.Equals(value) != true))
                    {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        [DataMember]
        public string StatusName
        {
            get
            {
                return this.StatusNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.StatusNameField, value) != true))
                    {
                    this.StatusNameField = value;
                    this.RaisePropertyChanged("StatusName");
                }
            }
        }

        [DataMember]
        public int StringID
        {
            get
            {
                return this.StringIDField;
            }
            set
            {
                if ((this.StringIDField.Equals(value) != true))
                    {
                    this.StringIDField = value;
                    this.RaisePropertyChanged("StringID");
                }
            }
        }

        [DataMember]
        public string TranslString
        {
            get
            {
                return this.TranslStringField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TranslStringField, value) != true))
                    {
                    this.TranslStringField = value;
                    this.RaisePropertyChanged("TranslString");
                }
            }
        }

        [DataMember]
        public string UserName
        {
            get
            {
                return this.UserNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.UserNameField, value) != true))
                    {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace AlveRo.PolyglotService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="AdmAccessToken", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class AdmAccessToken : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string access_tokenField;

        [OptionalField]
        private string expires_inField;

        [OptionalField]
        private string scopeField;

        [OptionalField]
        private DateTime timeField;

        [OptionalField]
        private string token_typeField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string access_token
        {
            get
            {
                return this.access_tokenField;
            }
            set
            {
                if ((object.ReferenceEquals(this.access_tokenField, value) != true))
                    {
                    this.access_tokenField = value;
                    this.RaisePropertyChanged("access_token");
                }
            }
        }

        [DataMember]
        public string expires_in
        {
            get
            {
                return this.expires_inField;
            }
            set
            {
                if ((object.ReferenceEquals(this.expires_inField, value) != true))
                    {
                    this.expires_inField = value;
                    this.RaisePropertyChanged("expires_in");
                }
            }
        }

        [DataMember]
        public string scope
        {
            get
            {
                return this.scopeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.scopeField, value) != true))
                    {
                    this.scopeField = value;
                    this.RaisePropertyChanged("scope");
                }
            }
        }

        [DataMember]
        public DateTime time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                if ((this.timeField.Equals(value) != true))
                    {
                    this.timeField = value;
                    this.RaisePropertyChanged("time");
                }
            }
        }

        [DataMember]
        public string token_type
        {
            get
            {
                return this.token_typeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.token_typeField, value) != true))
                    {
                    this.token_typeField = value;
                    this.RaisePropertyChanged("token_type");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace AlveRo.PolyglotService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="UserInfo", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class UserInfo : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private string CompanyField;
        [OptionalField]
        private string EmailField;
        [OptionalField]
        private string NameField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        [DataMember]
        public string Company
        {
            get
            {
                return this.CompanyField;
            }
            set
            {
                if ((object.ReferenceEquals(this.CompanyField, value) != true))
                    {
                    this.CompanyField = value;
                    this.RaisePropertyChanged("Company");
                }
            }
        }
        [DataMember]
        public string Email
        {
            get
            {
                return this.EmailField;
            }
            set
            {
                if ((object.ReferenceEquals(this.EmailField, value) != true))
                    {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        [DataMember]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NameField, value) != true))
                    {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="Fisier", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class Fisier : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private byte[] ContentField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        [DataMember]
        public byte[] Content
        {
            get
            {
                return this.ContentField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ContentField, value) != true))
                    {
                    this.ContentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="MDBFile", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class MDBFile : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="Permission", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class Permission : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="UserPref", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class UserPref : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="LastQueryId", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class LastQueryId : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="QueryData", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class QueryData : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TriString", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TriString : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="FindResults", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class FindResults : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="FindResult", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class FindResult : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="Suggestions", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class Suggestions : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="RecentTRQ", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class RecentTRQ : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TranslationInfoShort", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TranslationInfoShort : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TrStats", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TrStats : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TrStats2", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TrStats2 : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TrStats3", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TrStats3 : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="TrStatsUR", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class TrStatsUR : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="DocPack", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class DocPack : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable, DebuggerStepThrough, DataContract(Name="DocInfo", Namespace="http://schemas.datacontract.org/2004/07/WelvidexPolyglot")]
    public class DocInfo : object, IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
