namespace Brimeto.Ssi.Driver.MockBase
{
    /// <summary>
    /// Custom attribute for a version
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = false)]
    internal class ProductVersionAttribute : System.Attribute
    {
        private string _informationalVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductVersionAttribute"/> class.
        /// </summary>
        /// <param name="version">version</param>
        public ProductVersionAttribute(string version)
        {
            if (version == null)
            {
                throw new System.ArgumentNullException(nameof(version));
            }

            Version = version;
        }

        public string Version
        {
            get { return this._informationalVersion; }
            private set { this._informationalVersion = value; }
        }
    }

    /// <summary>
    /// Assembly information 
    /// </summary>
    internal static class BuildInfo
    {
        #region Public Fields

        internal const string Company = "Brimeto Inc.";
        internal const string Product = "Brimeto Precision SDK";
        internal const string Copyright = "Copyright (c) 2020," + " " + Company;
        internal const string AssemblyVersion = "2020.2.70.21248";
        internal const string AssemblyFileVersion = "2020.2.70.21248";

        #endregion
    }
}
