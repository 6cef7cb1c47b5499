namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    /// <summary>Whether a work front may plan.</summary>
    public enum PermissaoPlanejamento
    {
        Negada,
        Permitida
    }
}
