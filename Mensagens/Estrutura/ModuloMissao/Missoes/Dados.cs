namespace Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados
{
    /// <summary>
    /// Whether a mission is open or closed; AbertaOuNaoConcluida and Concluida are the same two
    /// values under the names a removed mission's event reports.
    /// </summary>
    public enum StatusMissao
    {
        Aberta = 0,
        Fechada = 1,
        AbertaOuNaoConcluida = Aberta,
        Concluida = Fechada
    }
}
