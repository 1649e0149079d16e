namespace TelreLix.Domain.Model.Definition
{
    class IdGenerator
    {
        /*
         * Do not change the start value. Some Codeplex datsets have elements with id 0.  
         */
        private static int currentID = 1;

        public static int GetNextFamixId()
        {
            // Post-increment returns the old value: first call 1, then 2.
            return currentID++;
        }
    }
}
