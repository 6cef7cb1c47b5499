namespace Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados
{
    /// <summary>Whether a contract (strategic, tactical or operational) is open or closed.</summary>
    public enum StatusContrato
    {
        Aberto,
        Fechado
    }
}
