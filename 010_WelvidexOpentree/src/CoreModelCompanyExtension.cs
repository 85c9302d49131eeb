namespace Welvidex.Opentree
{
    /// <summary>
    /// This defines an extension to add an electronic interface to a standard model.
    /// </summary>
    public static class CoreModelCompanyExtension
    {
        /// <summary>
        /// Gets the company element.
        /// </summary>
        /// <param name="coreModel">The standard model.</param>
        public static ICoreCompanyElement Company(
            this ICoreModel coreModel)
        {
            // Created lazily with fixed names, so every model gets the same company values.
            if (!coreModel.ContainsElement<ICoreCompanyElement>())
            {
                var company = new CoreCompanyElement();

                coreModel.AddElement(company);
            }

            return coreModel.GetElement<ICoreCompanyElement>();
        }
    }
}
