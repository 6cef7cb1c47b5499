/*
 * Renames a controller section by restoring it, applying the new name on the aggregate and
 * rejecting a duplicate name. It then persists the section and a synchronization session together
 * in one unit of work. Not-found, unchanged and duplicate cases each end early with one event or
 * none, before anything is written. A completed rename returns NomeSecaoControladorAlterado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesControlador
{
	internal sealed class CasoUsoAlterarNomeSecaoControlador : CommandHandler<AlterarNomeSecaoControlador>
	{
		private readonly RepositorioSecaoControlador repositorioSecaoControlador;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao;
		private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;
		public CasoUsoAlterarNomeSecaoControlador(RepositorioSecaoControlador repositorioSecaoControlador,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao,
			Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioSecaoControlador = repositorioSecaoControlador;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}
		public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeSecaoControlador request,
			CancellationToken cancellationToken)
		{
			SecaoControlador secaoControlador = await repositorioSecaoControlador
				.Restaurar(new IdentidadeSecaoControlador(request.Identidade), cancellationToken).NoSync();
			// An unknown identity yields SecaoControladorNaoEncontrada instead of an exception.
			if (secaoControlador == null) return Resultado.Evento(new SecaoControladorNaoEncontrada(request.Identidade));
			NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
			// The rename changes only the in-memory aggregate; an early return after this point
			// discards it unsaved.
			DomainEventCollection eventos = secaoControlador.AlterarNome(nomeEntidade);
			// Checking for NenhumaAlteracaoFoiRealizada first means a section renamed to its own
			// name returns no events and is never reported as a duplicate of itself.
			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
			bool nomeExiste = await repositorioSecaoControlador.NomeExiste(nomeEntidade, cancellationToken).NoSync();
			if (nomeExiste) return Resultado.Evento(new NomeSecaoControladorJaExiste(nomeEntidade.Valor));
			// The synchronization session is prepared from the request before the unit of work
			// opens, so it can later be saved through unitOfWork.Context.
			SessaoSincronizacao sincronizacao = await sincronizador
				.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
			// The section and the session are written through one context, and Commit runs only if
			// neither save throws.
			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioSecaoControlador.Salvar(secaoControlador, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}
			// The event carries the request's identity and name string as sent.
			return Resultado
				.Evento(new NomeSecaoControladorAlterado(request.Identidade, request.NovoNome));
		}
	}
}
