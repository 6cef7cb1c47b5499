/*
 * Handles the command that changes an occupancy event type's classification. It restores the
 * aggregate by identity, converts the requested classification to the domain enum and lets the
 * aggregate decide whether anything changed. Only when something changed does it start a
 * synchronization session and write both the aggregate and that session inside one unit of work.
 * It then replies with a classification-changed event. A missing aggregate or a no-op change ends
 * early with a not-found event or no events, and nothing is written.
 */
using System;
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
	internal sealed class CasoUsoAlterarClassificacaoTipoEventoOcupacao : CommandHandler<AlterarClassificacaoTipoEventoOcupacao>
	{
		private readonly RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoAlterarClassificacaoTipoEventoOcupacao(RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioTipoEventoOcupacao = repositorioTipoEventoOcupacao;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarClassificacaoTipoEventoOcupacao request, CancellationToken cancellationToken)
		{
			TipoEventoOcupacao tipoEventoOcupacao = await repositorioTipoEventoOcupacao.Restaurar(new IdentidadeTipoEventoOcupacao(request.Identidade), cancellationToken).NoSync();

			// A null from Restaurar means no type has this identity; the caller gets a not-found
			// event instead of an exception.
			if (tipoEventoOcupacao == null)
				return Resultado.Evento(new TipoEventoOcupacaoNaoEncontrado(request.Identidade));

			// Converts between the message enum and the domain enum by member name, not by number.
			// A request value named X becomes ClassificacaoTipoEventoOcupacao.X even if the two
			// enums number it differently. Enum.Parse throws ArgumentException if the domain enum
			// has no member with that name.
			ClassificacaoTipoEventoOcupacao statusAgregado = (ClassificacaoTipoEventoOcupacao) Enum.Parse(typeof(ClassificacaoTipoEventoOcupacao), request.NovaClassificacao.ToString());

			DomainEventCollection eventos = tipoEventoOcupacao.AlterarClassificacao(statusAgregado);

			// The aggregate reports a no-op through NenhumaAlteracaoFoiRealizada, and returning
			// here skips both the sync session and the write.
			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
				return Resultado.NenhumEvento;

			// The sync session is built from the request before the unit of work opens, so its
			// Salvar can join the same context as the aggregate save.
			SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioTipoEventoOcupacao.Salvar(tipoEventoOcupacao, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				// Commit is reached only after both saves return; if either throws, the using
				// block disposes the unit of work without it.
				unitOfWork.Commit();
			}

			return Resultado.Evento(new ClassificacaoTipoEventoOcupacaoAlterada(request.Identidade, request.NovaClassificacao));
		}
	}
}
