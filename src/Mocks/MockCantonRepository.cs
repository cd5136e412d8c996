/*
 * Serves a fixed, in-memory list of twenty cantons, each a numeric Codigo paired with a Nombre.
 * The constructor fills the list once. getAll hands out that list and search scans it by code, so
 * both read the same state, and nothing is ever loaded from storage.
 */
using System.Collections.Generic;
using System.Linq;
namespace Model.Mocks
{
    public class MockCantonRepository : Abstract.ICantonRepository
    {
        /// <summary>
        /// Built once in the constructor and never replaced. Codes run from 1 to 20 in insertion
        /// order, and the trailing comment on each Add line repeats that code.
        /// </summary>
        List<Entities.Canton> cantones;

        public MockCantonRepository()
        {
            cantones = new List<Entities.Canton>();

            cantones.Add(new Entities.Canton() { Codigo = 1, Nombre = "San José" }); //1  canton 
            cantones.Add(new Entities.Canton() { Codigo = 2, Nombre = "Escazú" }); //2
            cantones.Add(new Entities.Canton() { Codigo = 3, Nombre = "Desamparados" }); //3
            cantones.Add(new Entities.Canton() { Codigo = 4, Nombre = "Puriscal" }); //4
            cantones.Add(new Entities.Canton() { Codigo = 5, Nombre = "Tarrazú" }); //5
            cantones.Add(new Entities.Canton() { Codigo = 6, Nombre = "Aserrí" }); //6
            cantones.Add(new Entities.Canton() { Codigo = 7, Nombre = "Mora" }); //7
            cantones.Add(new Entities.Canton() { Codigo = 8, Nombre = "Goicoechea" }); //8
            cantones.Add(new Entities.Canton() { Codigo = 9, Nombre = "Santa Ana" }); //9
            cantones.Add(new Entities.Canton() { Codigo = 10, Nombre = "Alajuelita" }); //10
            cantones.Add(new Entities.Canton() { Codigo = 11, Nombre = "Vásquez de Coronado" }); //11
            cantones.Add(new Entities.Canton() { Codigo = 12, Nombre = "Acosta" }); //12
            cantones.Add(new Entities.Canton() { Codigo = 13, Nombre = "Tibás" }); //13
            cantones.Add(new Entities.Canton() { Codigo = 14, Nombre = "Moravia" }); //14
            cantones.Add(new Entities.Canton() { Codigo = 15, Nombre = "Montes de Oca" }); //15
            cantones.Add(new Entities.Canton() { Codigo = 16, Nombre = "Turrubares" }); //16
            cantones.Add(new Entities.Canton() { Codigo = 17, Nombre = "Dota" }); //17
            cantones.Add(new Entities.Canton() { Codigo = 18, Nombre = "Curridabat" }); //18
            cantones.Add(new Entities.Canton() { Codigo = 19, Nombre = "Pérez Zeledón" }); //19
            cantones.Add(new Entities.Canton() { Codigo = 20, Nombre = "León Cortéz Castro" }); //20

        }
       
        
        /// <summary>
        /// Returns the list instance held in the field rather than a copy, in insertion order.
        /// </summary>
        public IEnumerable<Entities.Canton> getAll()
        {
            return cantones;
        }

        public Entities.Canton search(int codigo)
        {
            // Linear scan for the first canton whose Codigo matches. A code outside 1 to 20, such
            // as 0 or 21, matches nothing and yields null, so callers must handle a null result.
            Entities.Canton canton = cantones.Where(p => p.Codigo == codigo).FirstOrDefault();
            return canton;
        }
    }
}
