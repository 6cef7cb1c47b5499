/*
 * Registers a new sensor event type through two commands. One command lets the repository generate
 * the identity; the other supplies the identity and fails if it is already in use. Both first run
 * the same name-uniqueness check, then converge on a private Handle. That Handle builds the
 * aggregate, starts a synchronization session for the request and identity, and adds the aggregate
 * and saves the session in one unit of work. The reply is a registered event carrying the stored
 * identity and name, or a single error event when validation fails.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoSensor
{
	internal sealed class CasoUsoCadastrarTipoEventoSensor : CommandHandler<CadastrarTipoEventoSensor>, CommandHandler<CadastrarTipoEventoSensorComIdentidade>
	{
		private readonly RepositorioTipoEventoSensor repositorioTipoEventoSensor;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoTipoEventoSensor comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoCadastrarTipoEventoSensor(RepositorioTipoEventoSensor repositorioTipoEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoSensor comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioTipoEventoSensor = repositorioTipoEventoSensor;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoSensor request, CancellationToken cancellationToken)
		{
			// The name is converted once and reused for validation and for building the aggregate.
			Atributos atributos = new Atributos(request.Nome);

			IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

			// PreValidacao returns null to mean the name is free; any non-null sequence is the
			// error reply and is returned as is.
			if (erros != null)
				return erros;

			// A new identity is requested only after the name passes, so a rejected command never
			// asks the repository for one.
			IdentidadeTipoEventoSensor identidade = await repositorioTipoEventoSensor.CriarNovaIdentidade(cancellationToken).NoSync();

			return await Handle(identidade, atributos, request, cancellationToken).NoSync();
		}

		public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoSensorComIdentidade request, CancellationToken cancellationToken)
		{
			Atributos atributos = new Atributos(request.Nome);

			IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

			if (erros != null)
				return erros;

			IdentidadeTipoEventoSensor identidade = new IdentidadeTipoEventoSensor(request.Identidade);

			// The name check has already run, so a command whose name and identity both collide
			// gets the name error, not this one.
			bool identidadeEncontrada = await repositorioTipoEventoSensor.Existe(identidade, cancellationToken).NoSync();

			if (identidadeEncontrada)
				return Resultado.Evento(new IdentidadeTipoEventoSensorJaExiste(request.Identidade));

			// The ComIdentidade request is passed where a CadastrarTipoEventoSensor is expected,
			// so it is usable as one, and both commands share the private overload.
			return await Handle(identidade, atributos, request, cancellationToken).NoSync();
		}

		/// <summary>
		/// Returns a one-event name-conflict reply when the name is taken, otherwise null; both
		/// public handlers depend on that null.
		/// </summary>
		private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
		{
			bool nomeFoiEncontrado = await repositorioTipoEventoSensor.NomeExiste(atributos.Nome, cancellationToken).NoSync();

			if (nomeFoiEncontrado)
				return Resultado.Evento(new NomeTipoEventoSensorJaExiste(atributos.Nome.Valor));

			return null;
		}

		private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoEventoSensor identidade, Atributos atributos, CadastrarTipoEventoSensor request, CancellationToken cancellationToken)
		{
			TipoEventoSensor tipoEventoSensor = new TipoEventoSensor(identidade, atributos.Nome);

			// The identity is passed explicitly, since for the plain command it exists only after
			// CriarNovaIdentidade.
			SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				// Adicionar is used because the aggregate is new; it and the session write share
				// the unit-of-work context, and Commit follows both.
				await repositorioTipoEventoSensor.Adicionar(tipoEventoSensor, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}

			// The reply is built from the aggregate's own identity and name rather than from the
			// raw request.
			return Resultado.Evento(new TipoEventoSensorCadastrado(tipoEventoSensor.Identidade.Valor, tipoEventoSensor.Nome.Valor));
		}

		/// <summary>
		/// Holds the request name converted once to NomeEntidade, so the uniqueness check and the
		/// new aggregate use the same value object.
		/// </summary>
		private readonly struct Atributos
		{
			public readonly NomeEntidade Nome;

			public Atributos(string nome)
			{
				Nome = new NomeEntidade(nome);
			}
		}
	}
}
