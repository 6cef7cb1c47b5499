/*
 * Removes a person from a fleet's responsible list. It restores the fleet, then checks that the
 * person exists, so an unknown person is reported before the fleet is touched. It asks the
 * aggregate to remove the person and ends with no events if the aggregate reports no change.
 * Otherwise it builds a synchronization session from the request and saves the fleet and the
 * session in one unit of work. It answers with a ResponsavelFrotaRemovido event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas
{
    internal sealed class CasoUsoRemoverResponsavelFrota : CommandHandler<RemoverResponsavelFrota>
    {
        private readonly RepositorioFrota repositorioFrota;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrota comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelFrota(
            RepositorioFrota repositorioFrota,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrota comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrota = repositorioFrota;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelFrota request, CancellationToken cancellationToken)
        {
            Frota frota = await repositorioFrota.Restaurar(new IdentidadeFrota(request.IdentidadeFrota), cancellationToken).NoSync();
            // The fleet is checked first, so a request where both ids are unknown reports only
            // FrotaNaoEncontrada.
            if (frota == null) return Resultado.Evento(new FrotaNaoEncontrada(request.IdentidadeFrota));

            IdentidadePessoa identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // The person must exist even though they are only being removed. A deleted person
            // therefore gets PessoaNaoEncontrada rather than reaching the aggregate.
            bool pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste) return Resultado.Evento(new Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos.PessoaNaoEncontrada(request.IdentidadePessoa));

            DomainEventCollection eventos = frota.RemoverResponsavel(identidadePessoa);
            // For example, removing a person who is not currently responsible, if the aggregate
            // treats that as no change, returns no events and writes nothing. The other events in
            // the collection are not returned.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The session is built before the unit of work is opened and is saved inside it
            // together with the fleet.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin precedes both saves and Commit follows them. If either save throws,
                // disposal happens without Commit having been called.
                await unitOfWork.Begin().NoSync();
                await repositorioFrota.Salvar(frota, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Both ids in the event come straight from the request.
            return Resultado.Evento(new ResponsavelFrotaRemovido(request.IdentidadeFrota, request.IdentidadePessoa));
        }
    }
}
