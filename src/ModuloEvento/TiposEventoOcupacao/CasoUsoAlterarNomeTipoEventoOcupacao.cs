/*
 * Handles renaming an occupancy event type. It restores the aggregate, applies the new name
 * through it and rejects the rename when another type already uses that name. A successful rename
 * starts a synchronization session built from the request, then writes the aggregate and the
 * session in one unit of work before answering with a name-changed event. A missing aggregate, an
 * unchanged name or a taken name each return early without writing anything.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoOcupacao
{
	internal sealed class CasoUsoAlterarNomeTipoEventoOcupacao : CommandHandler<AlterarNomeTipoEventoOcupacao>
	{
		private readonly RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoAlterarNomeTipoEventoOcupacao(RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioTipoEventoOcupacao = repositorioTipoEventoOcupacao;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoEventoOcupacao request, CancellationToken cancellationToken)
		{
			TipoEventoOcupacao tipoEventoOcupacao = await repositorioTipoEventoOcupacao.Restaurar(new IdentidadeTipoEventoOcupacao(request.Identidade), cancellationToken).NoSync();

			if (tipoEventoOcupacao == null)
				return Resultado.Evento(new TipoEventoOcupacaoNaoEncontrado(request.Identidade));

			// The raw request string is wrapped once, so the aggregate change and the uniqueness
			// lookup work on the same NomeEntidade value.
			NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

			DomainEventCollection eventos = tipoEventoOcupacao.AlterarNome(nomeEntidade);

			// The no-change test runs before the uniqueness query, so submitting the current name
			// yields no events and never reaches NomeExiste.
			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
				return Resultado.NenhumEvento;

			// The aggregate is already renamed in memory at this point; on a name conflict it is
			// simply dropped unsaved.
			if (await repositorioTipoEventoOcupacao.NomeExiste(nomeEntidade, cancellationToken).NoSync())
				return Resultado.Evento(new NomeTipoEventoOcupacaoJaExiste(nomeEntidade.Valor));

			// The session is only started once every rejection path has been passed, so refused
			// renames leave no synchronization work behind.
			SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioTipoEventoOcupacao.Salvar(tipoEventoOcupacao, unitOfWork.Context).NoSync();
				// The session saves through the same unit-of-work context as the aggregate, and
				// Commit follows both saves.
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}

			return Resultado.Evento(new NomeTipoEventoOcupacaoAlterado(request.Identidade, request.NovoNome));
		}
	}
}
