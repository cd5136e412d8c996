/*
 * Lists two language codes, "ES" and "EN", in one list that the constructor fills and Languages
 * returns as is.
 */
using System.Collections.Generic;

namespace Model.Mocks
{
    public class MockLanguageRepository : Abstract.ILanguageRepository
    {
        List<string> languages;

        public MockLanguageRepository()
        {
            languages = new List<string>();
            languages.Add("ES");
            languages.Add("EN");
        }
        public IEnumerable<string> Languages
        {
            get
            {
                return languages;
            }
        }
    }
}
