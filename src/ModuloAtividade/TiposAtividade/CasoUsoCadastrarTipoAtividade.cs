/*
 * Registers a TipoAtividade through two commands: one where the repository generates the identity,
 * and one where the caller supplies it. Both public Handle methods build Atributos from the name
 * and run PreValidacao, which rejects a name already in use. The caller-supplied variant also
 * rejects an identity that already exists. Both then converge on the private Handle, which
 * constructs the aggregate, initializes synchronization commands, and adds the aggregate with the
 * synchronization record in one unit of work. A null from PreValidacao means the name passed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposAtividade;

internal sealed class CasoUsoCadastrarTipoAtividade : CommandHandler<CadastrarTipoAtividade>,
                                                      CommandHandler<CadastrarTipoAtividadeComIdentidade>
{
    private readonly RepositorioTipoAtividade repositorioTipoAtividade;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoTipoAtividade comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoCadastrarTipoAtividade(RepositorioTipoAtividade repositorioTipoAtividade,
                                         Sincronizador sincronizador,
                                         ProvedorComandosSincronizacaoTipoAtividade comandosSincronizacao,
                                         UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioTipoAtividade = repositorioTipoAtividade;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoAtividade request, CancellationToken cancellationToken)
    {
        var atributos = new Atributos(request.Nome);

        // Name uniqueness is checked first, so CriarNovaIdentidade is never called for a rejected
        // name.
        var erros = await PreValidacao(atributos, cancellationToken).NoSync();
        if (erros is not null)
            return erros;

        IdentidadeTipoAtividade identidade = await repositorioTipoAtividade.CriarNovaIdentidade(cancellationToken).NoSync();
        // The freshly created identity is not checked with Existe; only the caller-supplied path
        // below does that.
        return await Handle(identidade, atributos, request, cancellationToken).NoSync();
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoAtividadeComIdentidade request, CancellationToken cancellationToken)
    {
        var atributos = new Atributos(request.Nome);

        // The name check runs before the identity check. A command whose name and identity are
        // both taken therefore reports NomeTipoAtividadeJaExiste.
        var erros = await PreValidacao(atributos, cancellationToken).NoSync();
        if (erros is not null)
            return erros;

        var identidade = new IdentidadeTipoAtividade(request.Identidade);

        bool identidadeEncontrada = await repositorioTipoAtividade.Existe(identidade, cancellationToken).NoSync();
        // A caller-supplied identity that is already registered is rejected before anything is
        // created.
        if (identidadeEncontrada)
            return Resultado.Evento(new TipoAtividadeJaExiste(request.Identidade));

        // This works because the private overload's CadastrarTipoAtividade parameter also accepts
        // a CadastrarTipoAtividadeComIdentidade.
        return await Handle(identidade, atributos, request, cancellationToken).NoSync();
    }

    /// <summary>
    /// Returns null when the name is free, and a one-event result otherwise. Callers therefore test
    /// for null, not for an empty sequence.
    /// </summary>
    private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
    {
        bool nomeFoiEncontrado = await repositorioTipoAtividade.NomeExiste(atributos.Nome, cancellationToken).NoSync();
        if (nomeFoiEncontrado)
            return Resultado.Evento(new NomeTipoAtividadeJaExiste(atributos.Nome.Valor));

        return null;
    }

    /// <summary>
    /// Shared path for both commands, reached only after validation. The identidade here is either
    /// freshly generated or caller-supplied and already checked. The request and identidade.Valor
    /// are both passed to CriarComandos, so the synchronization commands carry the final identity.
    /// </summary>
    private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoAtividade identidade,
                                                        Atributos atributos,
                                                        CadastrarTipoAtividade request,
                                                        CancellationToken cancellationToken)
    {
        // The name comes from the same Atributos that passed PreValidacao, so it is the value that
        // was checked for uniqueness.
        var tipoAtividade = new TipoAtividade(identidade, atributos.Nome);

        var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

        // Adicionar and the synchronization Salvar share unitOfWork.Context. Commit only runs
        // after both succeed.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioTipoAtividade.Adicionar(tipoAtividade, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }
        // The event reads its values back from the aggregate, so it reports the identity actually
        // stored.
        return Resultado.Evento(new TipoAtividadeCadastrada(tipoAtividade.Identidade.Valor,
                                                            tipoAtividade.Nome.Valor));
    }

    /// <summary>
    /// Holds the command's name as a NomeEntidade, so both commands build and validate it the same
    /// way.
    /// </summary>
    private readonly struct Atributos
    {
        public readonly NomeEntidade Nome;

        public Atributos(string nome)
        {
            // Target-typed new builds the NomeEntidade from the raw request string.
            Nome = new(nome);
        }
    }
}
