using System.Globalization;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>A language, kept as its culture name.</summary>
    public sealed record Idioma
    {
        public Idioma(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }

        public CultureInfo Cultura => CultureInfo.GetCultureInfo(Nome);
    }
}
