namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa
{
    public sealed record IdentidadeFrenteTrabalho(int Valor);
}
