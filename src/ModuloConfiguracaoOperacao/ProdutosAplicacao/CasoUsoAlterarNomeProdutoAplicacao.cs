/*
 * Renames a product application by restoring the aggregate, letting it apply the new name,
 * rejecting a name already in use, and then saving the aggregate and a synchronization session in
 * one unit of work. Every early exit returns one event or none, before any unit of work is opened,
 * so nothing is written. On success the result holds NomeProdutoAplicacaoAlterado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ProdutosAplicacao
{
	internal sealed class CasoUsoAlterarNomeProdutoAplicacao : CommandHandler<AlterarNomeProdutoAplicacao>
	{
		private readonly RepositorioProdutoAplicacao repositorioProdutoAplicacao;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoProdutoAplicacao comandosSincronizacao;
		private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;
		public CasoUsoAlterarNomeProdutoAplicacao(RepositorioProdutoAplicacao repositorioProdutoAplicacao,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoProdutoAplicacao comandosSincronizacao,
			Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioProdutoAplicacao = repositorioProdutoAplicacao;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}
		public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeProdutoAplicacao request,
			CancellationToken cancellationToken)
		{
			ProdutoAplicacao produtoAplicacao = await repositorioProdutoAplicacao
				.Restaurar(new IdentidadeProdutoAplicacao(request.Identidade), cancellationToken).NoSync();
			// A missing aggregate is reported as an event carrying the requested identity rather
			// than as an exception.
			if (produtoAplicacao == null) return Resultado.Evento(new ProdutoAplicacaoNaoEncontrado(request.Identidade));
			NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
			// The new name is applied only in memory here; if a later check returns early, this
			// change is never saved.
			DomainEventCollection eventos = produtoAplicacao.AlterarNome(nomeEntidade);
			// When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns no
			// events and skips the uniqueness query. Renaming to the current name therefore never
			// collides with the item's own name.
			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
			bool nomeExiste = await repositorioProdutoAplicacao.NomeExiste(nomeEntidade, cancellationToken).NoSync();
			if (nomeExiste) return Resultado.Evento(new NomeProdutoAplicacaoJaExiste(nomeEntidade.Valor));
			// The session is built from the request before the unit of work opens, so its Salvar
			// can write through the same context as the aggregate.
			SessaoSincronizacao sincronizacao = await sincronizador
				.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
			// Commit is reached only if both saves finish without throwing; leaving the using
			// block disposes the unit of work either way.
			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioProdutoAplicacao.Salvar(produtoAplicacao, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}
			// The event echoes the request's identity and raw name string.
			return Resultado
				.Evento(new NomeProdutoAplicacaoAlterado(request.Identidade, request.NovoNome));
		}
	}
}
