namespace Welvidex.Opentree
{
    /// <summary>
    /// This defines an extension to add an electronic interface to a standard model.
    /// </summary>
    public static class CoreModelServiceExtension
    {
        /// <summary>
        /// Gets the core service element.
        /// </summary>
        /// <param name="coreModel">The standard model.</param>
        public static ICoreServiceElement Service(
            this ICoreModel coreModel)
        {
            // Created lazily. Like Client(), it creates Company and Product first if they are
            // missing.
            if (!coreModel.ContainsElement<ICoreServiceElement>())
            {
                var service = new CoreServiceElement(
                    coreModel.Company(),
                    coreModel.Product());

                coreModel.AddElement(service);
            }

            return coreModel.GetElement<ICoreServiceElement>();
        }
    }
}
