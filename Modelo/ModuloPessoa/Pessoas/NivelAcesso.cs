namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    /// <summary>What a person may do in the system.</summary>
    public enum NivelAcesso
    {
        Operador,
        Gestor,
        Administrador
    }
}
