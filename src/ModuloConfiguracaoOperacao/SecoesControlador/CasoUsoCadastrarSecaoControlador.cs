/*
 * Registers a new controller section. It first builds the domain values from the request and
 * rejects a name already in use. It then confirms that the owning controller exists and asks the
 * repository for a fresh identity. The public Handle performs these checks in that order. It then
 * passes to the private Handle overload, which creates the aggregate and adds it alongside a
 * synchronization session in one unit of work. Each rejection returns a single event and writes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesControlador
{
	internal sealed class CasoUsoCadastrarSecaoControlador : CommandHandler<CadastrarSecaoControlador>
	{
		private readonly RepositorioSecaoControlador repositorioSecaoControlador;
		private readonly RepositorioControlador repositorioControladorConfiguracao;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao;
		private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;
		public CasoUsoCadastrarSecaoControlador(RepositorioSecaoControlador repositorioSecaoControlador,
			RepositorioControlador repositorioControladorConfiguracao,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao,
			Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioSecaoControlador = repositorioSecaoControlador;
			this.repositorioControladorConfiguracao = repositorioControladorConfiguracao;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}
		public async Task<IEnumerable<EventMessage>> Handle(CadastrarSecaoControlador request,
			CancellationToken cancellationToken)
		{
			// Atributos is built once, so the same NomeEntidade and Metre values feed both the
			// name check and the new aggregate.
			var atributos = new Atributos(request.Nome, request.DeslocamentoX,
				request.DeslocamentoY, request.Largura);
			// PreValidacao signals "no errors" with null, so only a non-null list stops the flow;
			// that list is returned unchanged.
			IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
			if (erros != null) return erros;
			IdentidadeControlador identidadeControlador =
				new IdentidadeControlador(request.IdentidadeControlador);
			// The name check runs before this one, so a request with both a duplicate name and an
			// unknown controller reports only NomeSecaoControladorJaExiste.
			bool controladorFoiEncontrado = await repositorioControladorConfiguracao.Existe(
				identidadeControlador, cancellationToken).NoSync();
			if (!controladorFoiEncontrado)
				return Resultado.Evento(
					new Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores.Eventos.ControladorNaoEncontrado(
						request.IdentidadeControlador));
			// A new identity is requested only after both checks pass.
			IdentidadeSecaoControlador identidade = await repositorioSecaoControlador
				.CriarNovaIdentidade(cancellationToken).NoSync();
			return await Handle(identidade, request, atributos, cancellationToken).NoSync();
		}
		/// <summary>
		/// Checks name uniqueness only. It returns a one-event result when the name is taken and
		/// null otherwise.
		/// </summary>
		private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos,
			CancellationToken cancellationToken)
		{
			bool nomeFoiEncontrado = await repositorioSecaoControlador.NomeExiste(
				atributos.Nome, cancellationToken).NoSync();
			if (nomeFoiEncontrado) return Resultado.Evento(new NomeSecaoControladorJaExiste(atributos.Nome.Valor));
			return null;
		}
		private async Task<IEnumerable<EventMessage>> Handle(IdentidadeSecaoControlador identidade,
			CadastrarSecaoControlador request,
			Atributos atributos, CancellationToken cancellationToken)
		{
			// The aggregate is assembled from the generated identity, the request's controller
			// identity and the prepared attributes.
			var secaoControlador = new SecaoControlador(
				identidade, new IdentidadeControlador(request.IdentidadeControlador),
				atributos.Nome,
				atributos.DeslocamentoX, atributos.DeslocamentoY, atributos.Largura);
			// The synchronization session is prepared from the request before the unit of work
			// opens, so it shares the context with the insert.
			SessaoSincronizacao sincronizacao = await sincronizador
				.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
			// Commit is reached only if both the insert and the session save finish without
			// throwing.
			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioSecaoControlador.Adicionar(secaoControlador,
					unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}
			// The event is filled from the aggregate rather than the request, so it carries the
			// generated identity and the width read back through Metre.Value.
			return Resultado.Evento(new SecaoControladorCadastrada(secaoControlador.Identidade.Valor,
				secaoControlador.Controlador.Valor,
				secaoControlador.Nome.Valor, secaoControlador.DeslocamentoX,
				secaoControlador.DeslocamentoY,
				secaoControlador.Largura.Value));
		}
		/// <summary>
		/// Holds the request's name, offsets and width as one immutable value. The name and width
		/// are wrapped in their domain types, while the offsets stay plain floats.
		/// </summary>
		private readonly struct Atributos
		{
			public readonly NomeEntidade Nome;
			public readonly float DeslocamentoX;
			public readonly float DeslocamentoY;
			public readonly Metre Largura;
			public Atributos(string nome, float deslocamentoX, float deslocamentoY, float largura)
			{
				Nome = new NomeEntidade(nome);
				DeslocamentoX = deslocamentoX;
				DeslocamentoY = deslocamentoY;
				Largura = new Metre(largura);
			}
		}
	}
}
