using Microsoft.EntityFrameworkCore;
using Model.Entities;
using System.Configuration;

namespace Model.Concrete
{
    /// <summary>
    /// The company row and the history of submissions, in SQLite. The connection string comes from
    /// the CadenaConexion setting, with a local file as default; the schema is made on first use.
    /// </summary>
    public class EFDbContext : DbContext
    {
        public DbSet<Empresa> Empresas { get; set; }
        public DbSet<RegistroHistorial> HistorialFactura { get; set; }

        public EFDbContext()
        {
            Database.EnsureCreated();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(ConfigurationManager.AppSettings["CadenaConexion"] ?? "Data Source=facturacion.db");
        }
    }
}
