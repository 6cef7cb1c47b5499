namespace Solribex.Capacidade.Aplicacao.Estrutura.Mensagens
{
    /// <summary>Unit of measure of an event, as messages carry it; its members are named as the domain's UnidadeMedida, to which handlers map it by name.</summary>
    public enum UnidadeMedida
    {
        Unidade,
        Percentual,
        Litro,
        LitroPorHora,
        LitroPorHectare,
        Quilograma,
        QuilogramaPorHectare,
        Metro,
        Quilometro,
        Hectare,
        Segundo,
        Minuto,
        Hora,
        QuilometroPorHora,
        RotacaoPorMinuto,
        GrauCelsius,
        Bar,
        Volt,
        Real
    }
}
