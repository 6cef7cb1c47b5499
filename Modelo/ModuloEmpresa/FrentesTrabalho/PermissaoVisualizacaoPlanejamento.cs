namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    /// <summary>Whether a work front may view planning.</summary>
    public enum PermissaoVisualizacaoPlanejamento
    {
        Negada,
        Permitida
    }
}
