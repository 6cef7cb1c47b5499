using System.Globalization;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>A language, kept as its culture's own name: an unknown name throws here, before any save,
    /// and names differing only in case are the same language.</summary>
    public sealed record Idioma
    {
        public Idioma(string nome)
        {
            Nome = CultureInfo.GetCultureInfo(nome).Name;
        }

        public string Nome { get; }

        public CultureInfo Cultura => CultureInfo.GetCultureInfo(Nome);
    }
}
