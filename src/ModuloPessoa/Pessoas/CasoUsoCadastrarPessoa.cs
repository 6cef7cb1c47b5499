/*
 * Registers a new person after checking, in a fixed order, that the name is free, that the company
 * and role exist, that the access level is not Administrador, and that the login is free. The
 * first failed check returns its single event and nothing is stored. One command gets a fresh
 * identity from the person repository. The other brings its own identity and is rejected with
 * PessoaJaExiste if that identity is already stored. Both then share one path: it builds the
 * Pessoa, prepares synchronization commands and, inside a single unit of work, adds the person and
 * saves the synchronization before committing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    internal sealed class CasoUsoCadastrarPessoa : CommandHandler<CadastrarPessoa>, CommandHandler<CadastrarPessoaComIdentidade>
    {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioCargo repositorioCargo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarPessoa(
            RepositorioPessoa repositorioPessoa,
            RepositorioEmpresa repositorioEmpresa,
            RepositorioCargo repositorioCargo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoPessoa comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPessoa = repositorioPessoa;
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioCargo = repositorioCargo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Validation runs first, so CriarNovaIdentidade is only called for a command that has
        /// passed every check.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarPessoa request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(
                request.Nome, request.IdentidadeEmpresa, request.IdentidadeCargo, request.NivelAcesso.ToString(),
                request.Login, request.Senha);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

            // PreValidacao returns null when all checks pass and a one-event result otherwise, so
            // any non-null value goes back to the caller unchanged.
            if (erros != null) return erros;

            var identidade = await repositorioPessoa.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// This runs the same checks as the other overload, but the identity lookup comes after
        /// them. A command that repeats both a taken name and a taken identity therefore gets
        /// NomePessoaJaExiste, not PessoaJaExiste.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarPessoaComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(
                request.Nome,
                request.IdentidadeEmpresa,
                request.IdentidadeCargo,
                request.NivelAcesso.ToString(),
                request.Login,
                request.Senha);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null) return erros;

            var identidade = new IdentidadePessoa(request.Identidade);

            var identidadeEncontrada = await repositorioPessoa.Existe(identidade, cancellationToken).NoSync();

            if (identidadeEncontrada) return Resultado.Evento(new PessoaJaExiste(request.Identidade));

            // The request is passed as the CadastrarPessoa parameter of the private Handle, which
            // reads NivelAcesso from it and builds the synchronization commands from it.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Each check awaits a repository lookup and stops at the first failure. The access-level
        /// test needs no lookup and sits between the role check and the login check.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioPessoa.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado) return Resultado.Evento(new NomePessoaJaExiste(atributos.Nome.Valor));

            var empresaEncontrada = await repositorioEmpresa.Existe(atributos.Empresa, cancellationToken).NoSync();

            if (!empresaEncontrada) return Resultado.Evento(new EmpresaNaoEncontrada(atributos.Empresa.Valor));

            var cargoEncontrado = await repositorioCargo.Existe(atributos.Cargo, cancellationToken).NoSync();

            if (!cargoEncontrado) return Resultado.Evento(new CargoNaoEncontrado(atributos.Cargo.Valor));

            // An Administrador account is never created here, whatever else the request holds.
            if (atributos.NivelAcesso == NivelAcesso.Administrador)
                return Resultado.Evento(new NaoPermitidoCadastrarAdministrador());

            var loginExiste = await repositorioPessoa.LoginExiste(atributos.Credencial.Login, cancellationToken).NoSync();

            if (loginExiste) return Resultado.Evento(new LoginUsuarioJaExiste(atributos.Credencial.Login.Valor));

            // Null, not an empty sequence, is what both callers treat as success.
            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadePessoa identidade, Atributos atributos, CadastrarPessoa request, CancellationToken cancellationToken)
        {
            var pessoa = new Pessoa(
                identidade,
                atributos.Nome,
                atributos.Empresa,
                atributos.Cargo,
                atributos.NivelAcesso,
                atributos.Credencial
            );

            // Synchronization commands are built from the request and the new identity's value
            // before the unit of work opens, so only the writes happen inside it.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken
            ).NoSync();

            // The person and the synchronization records share unitOfWork.Context and are
            // committed together. An exception from either save leaves Commit unreached.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioPessoa.Adicionar(pessoa, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries request.NivelAcesso as it was sent, not the parsed enum, together
            // with the stored name, company, role and credential values.
            return Resultado.Evento(new PessoaCadastrada(
                pessoa.Identidade.Valor,
                pessoa.Nome.Valor,
                pessoa.Empresa.Valor,
                pessoa.Cargo.Valor,
                request.NivelAcesso,
                pessoa.Credencial.Login.Valor,
                pessoa.Credencial.Senha.Valor));
        }

        /// <summary>
        /// Turns the raw request fields into domain value objects once, so validation and the
        /// Pessoa constructor use the same instances.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly IdentidadeEmpresa Empresa;
            public readonly IdentidadeCargo Cargo;
            public readonly NivelAcesso NivelAcesso;
            public readonly CredencialPessoa Credencial;

            public Atributos(string nome, int empresa, int cargo, string nivelAcesso, string login, string senha)
            {
                Nome = new NomeEntidade(nome);
                Empresa = new IdentidadeEmpresa(empresa);
                Cargo = new IdentidadeCargo(cargo);
                // The level travels as a string and is parsed by name or number. A string that
                // matches neither makes Enum.Parse throw ArgumentException before any check runs.
                NivelAcesso = (NivelAcesso) Enum.Parse(typeof(NivelAcesso), nivelAcesso);
                Credencial = new CredencialPessoa(new LoginUsuario(login), new SenhaUsuario(senha));
            }
        }
    }
}
