/*
 * Registers a work front, either with a newly generated identity or with one supplied by the
 * caller. Both public handlers reject a name already in use, turn the request into an Atributos
 * value and pass on to the private Handle. That method creates the aggregate, prepares
 * synchronization commands for the identity and writes both through one unit of work. The
 * caller-supplied path also rejects an identity that already exists. The success event carries the
 * stored identity and name plus the permissions exactly as the request gave them.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoCadastrarFrenteTrabalho :
        CommandHandler<CadastrarFrenteTrabalho>,
        CommandHandler<CadastrarFrenteTrabalhoComIdentidade>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarFrenteTrabalho(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var nome = new NomeEntidade(request.Nome);

            // The duplicate-name check runs before an identity is requested from the repository,
            // so a rejected name does not consume a new identity.
            var nomeFoiEncontrado = await repositorioFrenteTrabalho.NomeExiste(nome, cancellationToken).NoSync();

            if(nomeFoiEncontrado) return Resultado.Evento(new NomeFrenteTrabalhoJaExiste(request.Nome));

            // The permissions are passed as strings so that Atributos can parse them into the
            // domain enums by name.
            var atributos = new Atributos(request.Nome, request.PermissaoPlanejamento.ToString(), request.PermissaoVisualizacaoPlanejamento.ToString());
            var identidade = await repositorioFrenteTrabalho.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarFrenteTrabalhoComIdentidade request, CancellationToken cancellationToken)
        {
            var nome = new NomeEntidade(request.Nome);
            // The name is checked before the identity, so a request whose name and identity both
            // already exist gets NomeFrenteTrabalhoJaExiste.
            var nomeFoiEncontrado = await repositorioFrenteTrabalho.NomeExiste(nome, cancellationToken).NoSync();

            if(nomeFoiEncontrado) return Resultado.Evento(new NomeFrenteTrabalhoJaExiste(request.Nome));

            var identidade = new IdentidadeFrenteTrabalho(request.Identidade);
            var identidadeEncontrada = await repositorioFrenteTrabalho.Existe(identidade, cancellationToken).NoSync();

            if(identidadeEncontrada) return Resultado.Evento(new FrenteTrabalhoJaExiste(request.Identidade));

            var atributos = new Atributos(request.Nome, request.PermissaoPlanejamento.ToString(), request.PermissaoVisualizacaoPlanejamento.ToString());
            
            // The request is passed where a CadastrarFrenteTrabalho is expected, so both commands
            // share the same creation, synchronization and event path.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeFrenteTrabalho identidade, Atributos atributos, CadastrarFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var frenteTrabalho = new FrenteTrabalho(identidade, atributos.Nome, atributos.PermissaoPlanejamento, atributos.PermissaoVisualizacaoPlanejamento);
            // The synchronization commands get the identity explicitly, because on the first path
            // it is generated by the repository rather than taken from the request.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            // Begin comes before the writes. Adicionar and the synchronization save share
            // unitOfWork.Context and a single Commit, and if either throws, Commit is skipped.
            using(var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioFrenteTrabalho.Adicionar(frenteTrabalho, unitOfWork.Context).NoSync();
                
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                
                unitOfWork.Commit();
            }

            // The identity and name come from the aggregate, while the permissions come straight
            // from the request rather than from the parsed Atributos.
            return Resultado.Evento(new FrenteTrabalhoCadastrada(frenteTrabalho.Identidade.Valor, frenteTrabalho.Nome.Valor, request.PermissaoPlanejamento, request.PermissaoVisualizacaoPlanejamento));
        }

        /// <summary>
        /// Converts the raw request values into domain types once, so both public handlers share
        /// the same parsing. Each permission is parsed by its string form: a string naming a member
        /// of the target enum maps to that member. A string that matches no member name or number
        /// makes Enum.Parse throw ArgumentException before anything is written.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly PermissaoPlanejamento PermissaoPlanejamento;
            public readonly PermissaoVisualizacaoPlanejamento PermissaoVisualizacaoPlanejamento;

            public Atributos(string nome, string permissaoPlanejamento, string permissaoVisualizacaoPlanejamento)
            {
                Nome = new NomeEntidade(nome);
                PermissaoPlanejamento = (PermissaoPlanejamento)Enum.Parse(typeof(PermissaoPlanejamento), permissaoPlanejamento);
                PermissaoVisualizacaoPlanejamento = (PermissaoVisualizacaoPlanejamento)Enum.Parse(typeof(PermissaoVisualizacaoPlanejamento), permissaoVisualizacaoPlanejamento);
            }
        }
    }
}
