/*
 * Handles CadastrarReceitaOperacao by creating a ReceitaOperacao, an aggregate whose identity is
 * the pair of a receita identity and an operacao identity. It checks, in order, that the receita
 * exists, that the operacao exists, and that the pair is not yet registered. It returns the event
 * for the first failed check, so at most one failure is reported. On success it initializes
 * synchronization commands from the request, adds the aggregate and saves the synchronization in
 * one unit of work, and returns ReceitaOperacaoCadastrado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoReceitaOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ReceitasOperacao;

internal sealed class CasoUsoCadastrarReceitaOperacao : CommandHandler<CadastrarReceitaOperacao>
{
    private readonly RepositorioReceitaOperacao repositorioReceitaOperacao;
    private readonly RepositorioReceita repositorioReceita;
    private readonly RepositorioOperacao repositorioOperacao;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoReceitaOperacao comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoCadastrarReceitaOperacao(RepositorioReceitaOperacao repositorioReceitaOperacao,
                                           RepositorioReceita repositorioReceita,
                                           RepositorioOperacao repositorioOperacao,
                                           Sincronizador sincronizador,
                                           ProvedorComandosSincronizacaoReceitaOperacao comandosSincronizacao,
                                           UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioReceitaOperacao = repositorioReceitaOperacao;
        this.repositorioReceita = repositorioReceita;
        this.repositorioOperacao = repositorioOperacao;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarReceitaOperacao request,
                                                        CancellationToken cancellationToken)
    {
        // Both identities are built up front because they serve both the existence checks and the
        // composite identity below.
        var receita = new IdentidadeReceita(request.Receita);
        var operacao = new IdentidadeOperacao(request.Operacao);

        bool receitaFoiEncontrada = await repositorioReceita.Existe(receita, cancellationToken).NoSync();

        // This failure event is built from receita.Valor, while the operacao and duplicate
        // failures use the raw request fields.
        if (!receitaFoiEncontrada)
            return Resultado.Evento(new ReceitaNaoEncontrada(receita.Valor));

        bool operacaoFoiEncontrada = await repositorioOperacao.Existe(operacao, cancellationToken).NoSync();

        if (!operacaoFoiEncontrada)
            return Resultado.Evento(new OperacaoNaoEncontrada(request.Operacao));

        // The composite identity is the uniqueness key. A second command with the same Receita and
        // Operacao values takes the ReceitaOperacaoJaExiste branch instead of adding a duplicate.
        var identidade = new IdentidadeReceitaOperacao(receita, operacao);

        bool identidadeExiste = await repositorioReceitaOperacao.Existe(identidade, cancellationToken).NoSync();

        if (identidadeExiste)
        {
            return Resultado.Evento(new ReceitaOperacaoJaExiste(request.Receita,
                                                             request.Operacao));
        }

        // The aggregate is constructed from the composite identity alone.
        var receitaOperacao = new ReceitaOperacao(identidade);

        // This runs only after all three checks pass, so a rejected command never reaches the
        // synchronizer.
        var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

        // Adicionar is used for this newly constructed aggregate. It and the synchronization share
        // unitOfWork.Context, and the single Commit at the end only runs if both writes complete
        // without throwing.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioReceitaOperacao.Adicionar(receitaOperacao, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }
        // The event values are read back from the aggregate's identity, which was composed from
        // the request values above.
        return Resultado.Evento(new ReceitaOperacaoCadastrado(receitaOperacao.Identidade.Receita.Valor,
                                                            receitaOperacao.Identidade.Operacao.Valor));
    }
}
