namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    public sealed record IdentidadePessoa(int Valor);
}
