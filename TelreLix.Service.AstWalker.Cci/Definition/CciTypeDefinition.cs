using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    public class CciTypeDefinition : TypeDefinition
    {
        public CciTypeDefinition() : base()
        {
            // Every instance starts flagged as new, so metric counting includes it until a caller
            // sets IsNew to false.
            IsNew = true;
        }

        public uint InternalKey { get; set; }
   
        ///<summary>
        /// used for metric calculation - new types have to be added in component 
        /// or counting and this can be tested with IsNew
        /// 
        ///Achtung: IsNew wird nicht mehr zurückgesetzt
        /// </summary>
        public bool IsNew
        {
            get;
            set;
        }
    }
}
