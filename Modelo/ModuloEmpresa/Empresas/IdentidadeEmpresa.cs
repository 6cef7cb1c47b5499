namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa
{
    public sealed record IdentidadeEmpresa(int Valor);
}
