namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Classification of an occupancy event type; its members are named as the messages' ClassificacaoTipoEventoOcupacao.</summary>
    public enum ClassificacaoTipoEventoOcupacao
    {
        Produtiva,
        Improdutiva,
        Auxiliar,
        Manutencao
    }
}
