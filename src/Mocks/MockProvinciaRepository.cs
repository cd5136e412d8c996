/*
 * Serves seven provinces, with codes 1 to 7, from an in-memory list filled by the constructor.
 * getAll returns that list, and search finds one province by code.
 */
using System.Collections.Generic;
using System.Linq;
namespace Model.Mocks
{
    public class MockProvinciaRepository : Abstract.IProvinciaRepository
    {
        /// <summary>
        /// Shared by both methods and never changed after construction.
        /// </summary>
        List<Entities.Provincia> provincias;
        
        public MockProvinciaRepository()
        {
            provincias = new List<Entities.Provincia>();
           
            provincias.Add(new Entities.Provincia() { Codigo = 1, Nombre = "San José" }); //1  provincia 
            provincias.Add(new Entities.Provincia() { Codigo = 2, Nombre = "Alajuela" }); //2
            provincias.Add(new Entities.Provincia() { Codigo = 3, Nombre = "Cartago" }); //3
            provincias.Add(new Entities.Provincia() { Codigo = 4, Nombre = "Heredia" });  //4
            provincias.Add(new Entities.Provincia() { Codigo = 5, Nombre = "Guanacaste" }); //5
            provincias.Add(new Entities.Provincia() { Codigo = 6, Nombre = "Puntarenas" }); //6
            provincias.Add(new Entities.Provincia() { Codigo = 7, Nombre = "Limón" });  //7
        }

        public IEnumerable<Entities.Provincia> getAll()
        {
            // Hands back the field's own list, not a copy.
            return provincias;
        }

        public Entities.Provincia search(int codigo)
        {
          // Returns the first province with a matching Codigo. Any code outside 1 to 7, such as 0
          // or 8, returns null. Each code appears once, so the first match is the only one.
          Entities.Provincia provincia =  provincias.Where(p => p.Codigo == codigo).FirstOrDefault();
          return provincia;
        }
    }
}
