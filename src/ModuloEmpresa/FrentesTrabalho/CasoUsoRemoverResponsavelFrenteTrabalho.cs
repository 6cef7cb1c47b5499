/*
 * Removes a person from the responsibles of a work front. It restores the work front, checks that
 * the person exists, and asks the aggregate to remove the responsible. A missing work front or
 * person ends the request with a not-found event, and a removal the aggregate reports as no change
 * returns no events. In these cases nothing is saved and no synchronization is started. Otherwise
 * the aggregate and a synchronization record are saved in one unit of work, and a removal event
 * built from the request is returned.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoRemoverResponsavelFrenteTrabalho :
        CommandHandler<RemoverResponsavelFrenteTrabalho>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelFrenteTrabalho(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var frenteTrabalho = await repositorioFrenteTrabalho.Restaurar(new IdentidadeFrenteTrabalho(request.IdentidadeFrenteTrabalho), cancellationToken).NoSync();

            // The work front is checked first, so when both the work front and the person are
            // missing, only FrenteTrabalhoNaoEncontrada is reported.
            if (frenteTrabalho == null) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(request.IdentidadeFrenteTrabalho));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // Only existence is checked, so the person aggregate is neither loaded nor changed.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            if (pessoaExiste is false) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));
            
            // The aggregate's events serve only to detect NenhumaAlteracaoFoiRealizada, and the
            // returned success event is built from the request.
            var eventos = frenteTrabalho.RemoverResponsavel(identidadePessoa);

            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized only after every check passes, so rejected or no-op
            // requests leave no synchronization behind.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Begin comes before the saves. The aggregate and the synchronization share
            // unitOfWork.Context and a single Commit, which is skipped if either save throws.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioFrenteTrabalho.Salvar(frenteTrabalho, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new ResponsavelFrenteTrabalhoRemovido(request.IdentidadeFrenteTrabalho, request.IdentidadePessoa));
        }
    }
}
