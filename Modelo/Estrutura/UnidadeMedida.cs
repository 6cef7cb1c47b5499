namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>Unit of measure of an event; its members are named as the messages' UnidadeMedida.</summary>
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
