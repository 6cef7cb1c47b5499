/*
 * Resets a person's login. It wraps the requested login in LoginUsuario, loads the person, and
 * applies the new login on the aggregate. An unknown person yields PessoaNaoEncontrada, and an
 * unchanged login yields no events. Otherwise the person and the synchronization state built from
 * the request are saved in one unit of work, and LoginPessoaRedefinido is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Infrastructure.DependencyInversion.Atributos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    [Injetavel(Ciclo.PorSolicitacao)]
    internal sealed class CasoUsoRedefinirLoginPessoa : CommandHandler<RedefinirLoginPessoa>
    {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRedefinirLoginPessoa(RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoPessoa comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RedefinirLoginPessoa request, CancellationToken cancellationToken)
        {
            // This is built before the person is loaded, so whatever the LoginUsuario constructor
            // does with request.Login happens even when the person turns out not to exist.
            var loginUsuario = new LoginUsuario(request.Login);

            var pessoa = await repositorioPessoa.Restaurar(new IdentidadePessoa(request.Identidade), cancellationToken).NoSync();
            if (pessoa == null) return Resultado.Evento(new PessoaNaoEncontrada(request.Identidade));

            var eventos = pessoa.RedefinirLogin(loginUsuario);

            // When the aggregate reports no change, no synchronization is prepared and no unit of
            // work is opened.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // Synchronization is initialized from the request outside the unit of work; only its
            // Salvar below joins the unit of work context.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The person and the synchronization state are saved in the same unit of work,
                // with Commit only after both succeed.
                await repositorioPessoa.Salvar(pessoa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries request.Login as received rather than the LoginUsuario value.
            return Resultado.Evento(new LoginPessoaRedefinido(request.Identidade, request.Login));
        }
    }
}
