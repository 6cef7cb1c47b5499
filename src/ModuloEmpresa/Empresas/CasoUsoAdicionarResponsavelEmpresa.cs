/*
 * Adds a person as a responsible of a company. It restores the company aggregate, confirms the
 * person exists, asks the aggregate to add the responsible, then saves the aggregate and a
 * synchronization record through one unit of work. A missing company or person ends the request
 * early with a not-found event and nothing is written. When the aggregate reports that nothing
 * changed, the handler returns no events and neither saves nor starts synchronization.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoAdicionarResponsavelEmpresa :
        CommandHandler<AdicionarResponsavelEmpresa>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEmpresa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelEmpresa(
            RepositorioEmpresa repositorioEmpresa,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEmpresa comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelEmpresa request, CancellationToken cancellationToken)
        {
            var empresa = await repositorioEmpresa.Restaurar(new IdentidadeEmpresa(request.IdentidadeEmpresa), cancellationToken).NoSync();

            // A null result means no company has that identity, and the event echoes the raw
            // identifier from the request.
            if (empresa == null) return Resultado.Evento(new EmpresaNaoEncontrada(request.IdentidadeEmpresa));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // Only existence is checked here, so the person aggregate is neither loaded nor
            // changed.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            if (pessoaExiste is false) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));
            
            // The aggregate's events are used only to detect a no-op, and the success event
            // returned at the end is built from the request instead.
            var eventos = empresa.AdicionarResponsavel(identidadePessoa);

            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The synchronization commands are created and initialized only after every check
            // passes, so a rejected or no-op request starts no synchronization.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Begin must come before the saves. The aggregate and the synchronization share
            // unitOfWork.Context and a single Commit, so both writes belong to the same unit of
            // work. If either save throws, Commit is skipped and the using block disposes the unit
            // of work.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioEmpresa.Salvar(empresa, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new ResponsavelEmpresaAdicionado(request.IdentidadeEmpresa, request.IdentidadePessoa));
        }
    }
}
