/*
 * Handles DescadastrarReceitaOperacao by removing the ReceitaOperacao identified by a receita and
 * operacao pair. The aggregate is restored rather than merely checked, because Remover takes the
 * aggregate itself; a null result yields ReceitaOperacaoNaoEncontrado. Only the pair is looked up,
 * not the receita or operacao on their own. The removal and the synchronization record are written
 * in one unit of work before ReceitaOperacaoDescadastrado is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoReceitaOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ReceitasOperacao;

internal sealed class CasoUsoDescadastrarReceitaOperacao : CommandHandler<DescadastrarReceitaOperacao>
{
    private readonly Bus bus;
    private readonly RepositorioReceitaOperacao repositorioReceitaOperacao;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoReceitaOperacao comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoDescadastrarReceitaOperacao(Bus bus,
                                           RepositorioReceitaOperacao repositorioReceitaOperacao,
                                           Sincronizador sincronizador,
                                           ProvedorComandosSincronizacaoReceitaOperacao comandosSincronizacao,
                                           UnitOfWorkFactory unitOfWorkFactory)
    {
        this.bus = bus;
        this.repositorioReceitaOperacao = repositorioReceitaOperacao;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(DescadastrarReceitaOperacao request,
                                                        CancellationToken cancellationToken)
    {
        // The pair identity is composed the same way as at registration, so it matches only a pair
        // registered with these exact Receita and Operacao values.
        var identidade = new IdentidadeReceitaOperacao(new IdentidadeReceita(request.Receita),
                                                       new IdentidadeOperacao(request.Operacao));

        ReceitaOperacao receitaOperacao = await repositorioReceitaOperacao.Restaurar(identidade,
                                                                                     cancellationToken).NoSync();
        if (receitaOperacao == null)
            return Resultado.Evento(new ReceitaOperacaoNaoEncontrado(request.Receita,
                                                                     request.Operacao));

        // Synchronization commands come from the CriarComandos overload for the descadastrar
        // request. They are initialized only once the pair is known to exist.
        var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

        // Remover and the synchronization Salvar run on the same context. Commit only runs if both
        // complete without throwing.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioReceitaOperacao.Remover(receitaOperacao, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }
        // The event echoes the request values, which match the identity that was removed.
        return Resultado.Evento(new ReceitaOperacaoDescadastrado(request.Receita,
                                                                 request.Operacao));
    }
}
