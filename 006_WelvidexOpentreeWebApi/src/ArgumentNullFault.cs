using ProtoBuf;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// SkipConstructor lets protobuf build instances without calling the one-argument constructor.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class ArgumentNullFault 
	{
	    public ArgumentNullFault(string paramName)
	    {
			this.ParamName = paramName;
	    }

		#region Properties

		/// <summary>
		/// Gets or sets the name of the parameter.
		/// </summary>
		[ProtoMember(1)]
		public string ParamName
		{
			get;
			set;
		}

	    #endregion
	}
}
