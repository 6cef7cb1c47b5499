/*
 * Unregisters a controller section by restoring it by identity. It reports
 * SecaoControladorNaoEncontrada when the section is absent, and otherwise removes it and saves a
 * synchronization session within one unit of work. The success event is built from the aggregate
 * restored before removal, so it reports the stored controller, name, offsets and width.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesControlador
{
	internal sealed class CasoUsoDescadastrarSecaoControlador : CommandHandler<DescadastrarSecaoControlador>
	{
		private readonly Bus bus;
		private readonly RepositorioSecaoControlador repositorioSecaoControlador;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao;
		private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;
		public CasoUsoDescadastrarSecaoControlador(Bus bus,
			RepositorioSecaoControlador repositorioSecaoControlador,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao,
			Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
		{
			this.bus = bus;
			this.repositorioSecaoControlador = repositorioSecaoControlador;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}
		public async Task<IEnumerable<EventMessage>> Handle(DescadastrarSecaoControlador request,
			CancellationToken cancellationToken)
		{
			var identidade = new IdentidadeSecaoControlador(request.Identidade);
			SecaoControlador secaoControlador = await repositorioSecaoControlador
				.Restaurar(identidade, cancellationToken).NoSync();
			// A missing section ends here, before any session or unit of work is created.
			if (secaoControlador == null) return Resultado.Evento(new SecaoControladorNaoEncontrada(request.Identidade));
			// The session is built from the request before the unit of work opens, so its save can
			// use the same context as the removal.
			SessaoSincronizacao sincronizacao =
				await sincronizador
					.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
			// Removal and session save share unitOfWork.Context, and Commit is reached only if
			// both complete.
			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioSecaoControlador.Remover(secaoControlador, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}
			// The removed aggregate is still held in memory, so its properties remain readable
			// after commit for the event payload.
			return Resultado.Evento(new SecaoControladorDescadastrada(request.Identidade,
				secaoControlador.Controlador.Valor,
				secaoControlador.Nome.Valor, secaoControlador.DeslocamentoX,
				secaoControlador.DeslocamentoY,
				secaoControlador.Largura.Value));
		}
	}
}
