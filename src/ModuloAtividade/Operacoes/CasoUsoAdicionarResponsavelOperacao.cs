/*
 * Handles the AdicionarResponsavelOperacao command. It restores the Operacao aggregate, confirms
 * the person exists, asks the aggregate to add that person as a responsible, and persists the
 * change together with a synchronization record in one unit of work. If either lookup fails, it
 * returns a not-found event instead of throwing. If the aggregate reports
 * NenhumaAlteracaoFoiRealizada, it returns no events and performs no writes. Synchronization
 * commands are built from the request and initialized before the unit of work opens, so the
 * transaction holds only the two Salvar calls and the Commit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes;

internal sealed class CasoUsoAdicionarResponsavelOperacao : CommandHandler<AdicionarResponsavelOperacao>
{
    private readonly RepositorioOperacao repositorioOperacao;
    private readonly RepositorioPessoa repositorioPessoa;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoOperacao comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAdicionarResponsavelOperacao(RepositorioOperacao repositorioOperacao,
                                 RepositorioPessoa repositorioPessoa,
                                 Sincronizador sincronizador,
                                 ProvedorComandosSincronizacaoOperacao comandosSincronizacao,
                                 UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioOperacao = repositorioOperacao;
        this.repositorioPessoa = repositorioPessoa;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelOperacao request,
                                                        CancellationToken cancellationToken)
    {
        // The identity is wrapped from the raw request value. A null result from Restaurar is
        // treated as an unknown operation.
        Operacao operacao = await repositorioOperacao.Restaurar(new IdentidadeOperacao(request.Identidade), cancellationToken).NoSync();

        // This returns before the person lookup, so a missing operation is reported even when the
        // person is also missing.
        if (operacao == null)
            return Resultado.Evento(new Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos.OperacaoNaoEncontrada(request.Identidade));

        var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);

        // Only existence is checked here. The Pessoa aggregate is never loaded, and only its
        // identity is handed to the operation.
        bool pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
        
        if (!pessoaExiste)
            return Resultado.Evento(new Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos.PessoaNaoEncontrada(request.IdentidadePessoa));
        
        // The aggregate reports its outcome as domain events. The handler only inspects them and
        // does not return them to the caller.
        DomainEventCollection eventos = operacao.AdicionarResponsavel(identidadePessoa);

        // When the aggregate reports NenhumaAlteracaoFoiRealizada, nothing is synchronized or
        // saved and the caller gets an empty result.
        if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            return Resultado.NenhumEvento;

        // Synchronization is initialized outside the unit of work, and only after the change is
        // known to alter the aggregate. Only its later Salvar call joins the transaction.
        var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                                                            cancellationToken).NoSync();

        // The operation and the synchronization data are written through the same
        // unitOfWork.Context. Commit is the last step in the using block, so it is not reached if
        // either Salvar throws.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioOperacao.Salvar(operacao, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }
        // The success event echoes the raw request values rather than reading them back from the
        // aggregate.
        return Resultado.Evento(new Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos.ResponsavelOperacaoAdicionado(request.Identidade,
                                                              request.IdentidadePessoa));
    }
}
