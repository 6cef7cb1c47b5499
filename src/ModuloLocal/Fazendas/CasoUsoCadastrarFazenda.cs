/*
 * Registers a new farm through two commands: one asks the farm repository for a fresh identity,
 * the other uses an identity given by the caller and rejects it if a farm with it already exists.
 * Both commands first run the same pre-validation, which returns a failure event or null. They
 * then share one private Handle that builds the Fazenda aggregate and applies the optional area
 * and contour. That Handle prepares synchronization from the request, and writes the farm and the
 * synchronization inside one unit of work before returning a FazendaCadastrada event. Failures are
 * returned as events rather than thrown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoCadastrarFazenda :
        CommandHandler<CadastrarFazenda>,
        CommandHandler<CadastrarFazendaComIdentidade>
    {
        /// <summary>
        /// Turns the request's raw company id and name into value objects once, so validation and
        /// construction in both handlers use the same typed values.
        /// </summary>
        readonly struct Atributos
        {
            public readonly IdentidadeEmpresa Empresa;
            public readonly NomeEntidade Nome;

            public Atributos(int empresa, string nome)
            {
                Empresa = new IdentidadeEmpresa(empresa);
                Nome = new NomeEntidade(nome);
            }
        }

        private readonly RepositorioFazenda repositorioFazenda;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarFazenda(
            RepositorioFazenda repositorioFazenda,
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFazenda comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFazenda = repositorioFazenda;
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            CadastrarFazenda request,
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Empresa, request.Nome);

            // A null result means every check passed, and a non-null result is already the failure
            // event list, so it is returned unchanged.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros is not null)
                return erros;

            // A new identity is requested only after pre-validation succeeds.
            var identidade = await repositorioFazenda.CriarNovaIdentidade(cancellationToken).NoSync();

            // Both public handlers end in the same private overload, so farm construction,
            // synchronization and persistence are defined in one place.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            CadastrarFazendaComIdentidade request,
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Empresa, request.Nome);

            // Pre-validation runs before the identity collision check, so a duplicate name or a
            // missing company is reported ahead of a duplicate identity.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros is not null)
                return erros;

            var identidade = new IdentidadeFazenda(request.Identidade);

            // The caller-supplied identity must not already be in use; otherwise FazendaJaExiste
            // is returned and nothing is written.
            var identidadeEncontrada = await repositorioFazenda.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new FazendaJaExiste(request.Identidade));

            // The request is passed as a CadastrarFazenda, so the shared overload reads the same
            // Area and Contorno members for both commands.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: a request with a duplicate
        /// name and an unknown company gets only NomeFazendaJaExiste. Returns null when both checks
        /// pass.
        /// </summary>
        private async Task<IEnumerable<EventMessage>?> PreValidacao(
            Atributos atributos,
            CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioFazenda.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeFazendaJaExiste(atributos.Nome.Valor));

            var empresaFoiEncontrada = await repositorioEmpresa.Existe(atributos.Empresa, cancellationToken).NoSync();
            if (!empresaFoiEncontrada)
                return Resultado.Evento(new EmpresaNaoEncontrada(atributos.Empresa.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeFazenda identidade,
            Atributos atributos,
            CadastrarFazenda request,
            CancellationToken cancellationToken)
        {
            var fazenda = new Fazenda(identidade, atributos.Nome, atributos.Empresa);

            // Area is optional; when present its value is wrapped as hectares before being set on
            // the aggregate.
            if (request.Area.HasValue)
                fazenda.AlterarArea(new Mathematics.Model.Dimensions.Area.Hectare(request.Area.Value));

            // Contour is optional as well; the sequence is materialized into an array to build the
            // Geometria.
            if (request.Contorno is not null)
                fazenda.AlterarContorno(new Geometria(request.Contorno.ToArray()));

            // Synchronization is prepared from the request and the raw identity value before the
            // unit of work opens, so the database work below covers only the writes.
            var sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken)
                .NoSync();

            // The using declaration disposes the unit of work when the method exits, including
            // when an awaited step throws before Commit.
            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            await unitOfWork.Begin().NoSync();
            // The farm and its synchronization are both saved through the same unit-of-work
            // context and are committed together by the single Commit that follows.
            await repositorioFazenda.Adicionar(fazenda, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();

            // The event is filled from the aggregate rather than the request; Area and Contorno
            // become null when they were never set.
            return Resultado.Evento(
                new FazendaCadastrada(
                    fazenda.Identidade.Valor,
                    fazenda.Nome.Valor,
                    fazenda.Empresa.Valor,
                    fazenda.Area?.Value,
                    fazenda.Contorno?.Valor.ToArray()));
        }
    }
}
