/*
 * Builds the dependency container for the Escritorio use cases by handing a fixed, lazily produced
 * sequence of container registrations to the ImmutableContainerBuilder base. The constructor
 * passes the sequence from GetRegistrations, together with a literal true, straight to the base
 * constructor, and the class keeps no fields or state of its own. GetRegistrations is an iterator
 * that yields one CreateSingleton registration per type, grouped in regions named after the using
 * directives that bring those types into scope. Adding a use case means adding its using directive
 * if its namespace is not yet imported, plus one yield line in the matching region.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.DependencyInversion
{
    #region Using Directives

    using System.Collections.Generic;
    using ModuloAtividade.Aplicativos;
    using ModuloAtividade.Atividades;
    using ModuloLocal.Blocos;
    using ModuloPessoa.Cargos;
    using ModuloEvento.TiposEventoAlarme;
    using ModuloEvento.TiposEventoGasto;
    using ModuloEvento.TiposEventoManutencao;
    using ModuloEvento.TiposEventoOcupacao;
    using ModuloEvento.TiposEventoSensor;
    using ModuloProduto.CategoriasProduto;
    using ModuloVeiculo.Dispositivos;
    using ModuloEmpresa.Empresas;
    using ModuloLocal.Fazendas;
    using ModuloEmpresa.FrentesTrabalho;
    using ModuloVeiculo.Frotas;
    using ModuloAtividade.Implementos;
    using ModuloPlanejamento.MicroPlanejamentos;
    using ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento;
    using ModuloContrato.ContratosEstrategicos;
    using ModuloContrato.ContratosTaticos;
    using ModuloContrato.ContratosOperacionais;
    using ModuloContrato.ReceitasContratoOperacional;
    using ModuloMissao.Missoes;
    using ModuloMissao.ReceitasMissao;
    using ModuloAtividade.Operacoes;
    using ModuloAtividade.ImplementosOperacao;
    using ModuloAtividade.TiposImplementoAtividade;
    using ModuloAtividade.FrotasAtividade;
    using ModuloAtividade.ReceitasOperacao;
    using ModuloPlanejamento.OrdensServico;
    using ModuloPlanejamento.FrentesTrabalhoOrdemServico;
    using ModuloPessoa.Pessoas;
    using ModuloPlanejamento.Planejamentos;
    using ModuloPlanejamento.Motoristas;
    using ModuloPlanejamento.FrentesTrabalhoPlanejamento;
    using ModuloProduto.Produtos;
    using ModuloProduto.Receitas;
    using ModuloLocal.Talhoes;
    using ModuloAtividade.TiposAtividade;
    using ModuloEvento.EventosAlarme;
    using ModuloEvento.EventosGasto;
    using ModuloEvento.EventosManutencao;
    using ModuloEvento.EventosOcupacao;
    using ModuloEvento.EventosSensor;
    using ModuloAtividade.TiposImplemento;
    using ModuloProduto.TiposProduto;
    using ModuloEmpresa.Turnos;
    using ModuloVeiculo.Veiculos;
    using ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo;
    using ModuloChecklist.ChecklistsImplemento;
    using ModuloChecklist.ItensChecklistImplemento;
    using ModuloChecklist.ChecklistsVeiculo;
    using ModuloChecklist.ItensChecklistVeiculo;
    using ModuloConfiguracaoOperacao.ConfiguracoesOperacao;
    using ModuloConfiguracaoOperacao.ProdutosAplicacao;
    using ModuloConfiguracaoOperacao.SecoesProdutoAplicacao;
    using ModuloConfiguracaoOperacao.Controladores;
    using ModuloConfiguracaoOperacao.SecoesControlador;
    using ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao;
    using ModuloConfiguracaoOperacao.SensoresProdutoAplicacao;
    using ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao;
    using ModuloConfiguracaoOperacao.SensoresControlador;
    using ModuloVersionamento.Versionamento;

    using Solribex.Infrastructure.DependencyInversion;

    #endregion

    /// <summary>
    /// Sealed, so the registration set can only change by editing GetRegistrations here, not by
    /// deriving a subclass that adds or replaces entries. Everything this class contributes reaches
    /// the base through its constructor. How registrations are stored, checked or resolved is
    /// decided in ImmutableContainerBuilder.
    /// </summary>
    public sealed class GicEscritorioCapacidadeServicosContainerBuilder : ImmutableContainerBuilder
    {
        /// <summary>
        /// GetRegistrations() is called here only to create the iterator object, and none of its
        /// yield lines runs until the base enumerates the sequence. The meaning of the second
        /// argument, passed as the literal true, is set by the base constructor. If the base
        /// enumerates the sequence more than once, every CreateSingleton call below runs again on
        /// each pass.
        /// </summary>
        public GicEscritorioCapacidadeServicosContainerBuilder()
            : base(GetRegistrations(), true)
        {
        }

        /// <summary>
        /// Must stay static because it is called from the base-constructor initializer, where C#
        /// forbids any reference to the instance being built. As an iterator method it returns at
        /// once, and its statements run one by one as the caller advances, so an exception from a
        /// CreateSingleton call appears during enumeration, not at this call. The yield order is
        /// the order the caller receives: 307 registrations in 62 regions, from Aplicativos first
        /// to the three Versionamento entries last.
        /// </summary>
        private static IEnumerable<ContainerRegistration> GetRegistrations()
        {
            #region ModuloAtividade.Aplicativos 

            // #region lines are ignored by the compiler, so region names only label groups and
            // change neither resolution nor order; each type resolves through the using directives
            // above. Aplicativos yields just the AlterarNome, Cadastrar and Descadastrar trio.
            yield return CreateSingleton<CasoUsoAlterarNomeAplicativo>();
            yield return CreateSingleton<CasoUsoCadastrarAplicativo>();
            yield return CreateSingleton<CasoUsoDescadastrarAplicativo>();

            #endregion

            #region ModuloAtividade.Atividades 

            // Atividades is the first region with an AdicionarResponsavel/RemoverResponsavel pair.
            // Both halves of that pair also sit together in Blocos, Cargos, Empresas, Fazendas,
            // FrentesTrabalho, Frotas, MicroPlanejamentos, Operacoes, OrdensServico,
            // Planejamentos, Talhoes and Turnos, so keep both halves in the same region when
            // editing.
            yield return CreateSingleton<CasoUsoAlterarAtividade>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelAtividade>();
            yield return CreateSingleton<CasoUsoAlterarAplicativoAtividade>();
            yield return CreateSingleton<CasoUsoAlterarNomeAtividade>();
            yield return CreateSingleton<CasoUsoCadastrarAtividade>();
            yield return CreateSingleton<CasoUsoDescadastrarAtividade>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelAtividade>();

            #endregion

            #region ModuloLocal.Blocos 

            // Blocos, Fazendas and Talhoes share AlterarArea and AlterarContorno use cases next to
            // Alterar, AlterarNome, Cadastrar and Descadastrar. Fazendas alone adds
            // ReassociarEmpresa, giving it nine registrations against eight for each of the other
            // two.
            yield return CreateSingleton<CasoUsoAlterarBloco>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelBloco>();
            yield return CreateSingleton<CasoUsoAlterarAreaBloco>();
            yield return CreateSingleton<CasoUsoAlterarContornoBloco>();
            yield return CreateSingleton<CasoUsoAlterarNomeBloco>();
            yield return CreateSingleton<CasoUsoCadastrarBloco>();
            yield return CreateSingleton<CasoUsoDescadastrarBloco>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelBloco>();

            #endregion

            #region ModuloPessoa.Cargos 

            // Cargos has the responsible pair but no generic Alterar use case, unlike Atividades
            // and Blocos; it yields five entries.
            yield return CreateSingleton<CasoUsoAdicionarResponsavelCargo>();
            yield return CreateSingleton<CasoUsoAlterarNomeCargo>();
            yield return CreateSingleton<CasoUsoCadastrarCargo>();
            yield return CreateSingleton<CasoUsoDescadastrarCargo>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelCargo>();

            #endregion

            #region ModuloEvento.TiposEventoAlarme 

            // Each of the five TiposEvento regions yields AlterarNome, Cadastrar and Descadastrar.
            // Only TiposEventoOcupacao adds a fourth entry, AlterarClassificacao, which makes
            // sixteen registrations across these regions.
            yield return CreateSingleton<CasoUsoAlterarNomeTipoEventoAlarme>();
            yield return CreateSingleton<CasoUsoCadastrarTipoEventoAlarme>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoEventoAlarme>();

            #endregion

            #region ModuloEvento.TiposEventoGasto 

            yield return CreateSingleton<CasoUsoAlterarNomeTipoEventoGasto>();
            yield return CreateSingleton<CasoUsoCadastrarTipoEventoGasto>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoEventoGasto>();

            #endregion

            #region ModuloEvento.TiposEventoManutencao 

            yield return CreateSingleton<CasoUsoAlterarNomeTipoEventoManutencao>();
            yield return CreateSingleton<CasoUsoCadastrarTipoEventoManutencao>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoEventoManutencao>();

            #endregion

            #region ModuloEvento.TiposEventoOcupacao 

            yield return CreateSingleton<CasoUsoAlterarNomeTipoEventoOcupacao>();
            yield return CreateSingleton<CasoUsoAlterarClassificacaoTipoEventoOcupacao>();
            yield return CreateSingleton<CasoUsoCadastrarTipoEventoOcupacao>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoEventoOcupacao>();

            #endregion

            #region ModuloEvento.TiposEventoSensor 

            yield return CreateSingleton<CasoUsoAlterarNomeTipoEventoSensor>();
            yield return CreateSingleton<CasoUsoCadastrarTipoEventoSensor>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoEventoSensor>();

            #endregion

            #region ModuloProduto.CategoriasProduto 

            yield return CreateSingleton<CasoUsoAlterarNomeCategoriaProduto>();
            yield return CreateSingleton<CasoUsoCadastrarCategoriaProduto>();
            yield return CreateSingleton<CasoUsoDescadastrarCategoriaProduto>();

            #endregion

            #region ModuloVeiculo.Dispositivos 

            // Dispositivos pairs the generic Alterar and AlterarNome with ReassociarEmpresa and
            // AlterarFrenteTrabalho. Veiculos below has use cases with the same names and the
            // Veiculo suffix; each suffixed type is a distinct registration.
            yield return CreateSingleton<CasoUsoAlterarDispositivo>();
            yield return CreateSingleton<CasoUsoAlterarNomeDispositivo>();
            yield return CreateSingleton<CasoUsoCadastrarDispositivo>();
            yield return CreateSingleton<CasoUsoDescadastrarDispositivo>();
            yield return CreateSingleton<CasoUsoReassociarEmpresaDispositivo>();
            yield return CreateSingleton<CasoUsoAlterarFrenteTrabalhoDispositivo>();

            #endregion

            #region ModuloEmpresa.Empresas 

            // Empresas yields eight entries. Next to the responsible pair it has AlterarContato,
            // also found in Pessoas, and AlterarImagem, which appears in no other region.
            yield return CreateSingleton<CasoUsoAlterarEmpresa>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelEmpresa>();
            yield return CreateSingleton<CasoUsoAlterarContatoEmpresa>();
            yield return CreateSingleton<CasoUsoAlterarImagemEmpresa>();
            yield return CreateSingleton<CasoUsoAlterarNomeEmpresa>();
            yield return CreateSingleton<CasoUsoCadastrarEmpresa>();
            yield return CreateSingleton<CasoUsoDescadastrarEmpresa>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelEmpresa>();

            #endregion

            #region ModuloLocal.Fazendas 

            yield return CreateSingleton<CasoUsoAlterarFazenda>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelFazenda>();
            yield return CreateSingleton<CasoUsoAlterarAreaFazenda>();
            yield return CreateSingleton<CasoUsoAlterarContornoFazenda>();
            yield return CreateSingleton<CasoUsoAlterarNomeFazenda>();
            yield return CreateSingleton<CasoUsoCadastrarFazenda>();
            yield return CreateSingleton<CasoUsoDescadastrarFazenda>();
            yield return CreateSingleton<CasoUsoReassociarEmpresaFazenda>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelFazenda>();

            #endregion

            #region ModuloEmpresa.FrentesTrabalho 

            // FrentesTrabalho has no generic Alterar. It adds two permission use cases,
            // AlterarPermissaoPlanejamento and AlterarPermissaoVisualizacaoPlanejamento, each
            // registered on its own.
            yield return CreateSingleton<CasoUsoAdicionarResponsavelFrenteTrabalho>();
            yield return CreateSingleton<CasoUsoAlterarNomeFrenteTrabalho>();
            yield return CreateSingleton<CasoUsoAlterarPermissaoPlanejamentoFrenteTrabalho>();
            yield return CreateSingleton<CasoUsoAlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho>();
            yield return CreateSingleton<CasoUsoCadastrarFrenteTrabalho>();
            yield return CreateSingleton<CasoUsoDescadastrarFrenteTrabalho>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelFrenteTrabalho>();

            #endregion

            #region ModuloVeiculo.Frotas 

            // CasoUsoReassociarChecklistVeiculo sits in the Frotas region although its name ends
            // in Veiculo. The compiler finds it through whichever imported namespace declares it,
            // so the region label does not show where the type lives. The same holds for the
            // checklist entry under TiposImplemento and the Recomendacao entries under
            // ImplementosOperacao and TiposImplementoAtividade.
            yield return CreateSingleton<CasoUsoAdicionarResponsavelFrota>();
            yield return CreateSingleton<CasoUsoAlterarNomeFrota>();
            yield return CreateSingleton<CasoUsoCadastrarFrota>();
            yield return CreateSingleton<CasoUsoDescadastrarFrota>();
            yield return CreateSingleton<CasoUsoReassociarChecklistVeiculo>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelFrota>();

            #endregion

            #region ModuloAtividade.Implementos 

            // Implementos yields eight use cases, among them AlterarFabricante, AlterarLargura and
            // AlterarTempoManobra, which no other region repeats.
            yield return CreateSingleton<CasoUsoAlterarImplemento>();
            yield return CreateSingleton<CasoUsoAlterarFabricanteImplemento>();
            yield return CreateSingleton<CasoUsoAlterarLarguraImplemento>();
            yield return CreateSingleton<CasoUsoAlterarNomeImplemento>();
            yield return CreateSingleton<CasoUsoAlterarTempoManobraImplemento>();
            yield return CreateSingleton<CasoUsoCadastrarImplemento>();
            yield return CreateSingleton<CasoUsoDescadastrarImplemento>();
            yield return CreateSingleton<CasoUsoReassociarEmpresaImplemento>();

            #endregion

            #region ModuloPlanejamento.MicroPlanejamentos 

            // MicroPlanejamentos and OrdensServico share the same seven-entry shape, including an
            // AlterarNomeCurto use case that only these two regions contain. Each is followed by a
            // FrentesTrabalho link region.
            yield return CreateSingleton<CasoUsoAlterarMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoAlterarNomeCurtoMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoAlterarNomeMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoCadastrarMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoDescadastrarMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelMicroPlanejamento>();

            #endregion

            #region ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento 

            // This region, and FrotasAtividade, ReceitasOperacao, FrentesTrabalhoOrdemServico,
            // Motoristas and FrentesTrabalhoPlanejamento, yield only a Cadastrar/Descadastrar pair
            // and register no Alterar use case of any kind.
            yield return CreateSingleton<CasoUsoCadastrarFrenteTrabalhoMicroPlanejamento>();
            yield return CreateSingleton<CasoUsoDescadastrarFrenteTrabalhoMicroPlanejamento>();

            #endregion

            #region ModuloContrato.ContratosEstrategicos 

            // The three contract regions share six use cases: Alterar, AlterarStatus,
            // AlterarDatas, AlterarNome, Cadastrar and Descadastrar. ContratosOperacionais adds
            // AlterarMapaAplicacao for seven, the same set of seven that Missoes yields further
            // down.
            yield return CreateSingleton<CasoUsoAlterarContratoEstrategico>();
            yield return CreateSingleton<CasoUsoAlterarStatusContratoEstrategico>();
            yield return CreateSingleton<CasoUsoAlterarDatasContratoEstrategico>();
            yield return CreateSingleton<CasoUsoAlterarNomeContratoEstrategico>();
            yield return CreateSingleton<CasoUsoCadastrarContratoEstrategico>();
            yield return CreateSingleton<CasoUsoDescadastrarContratoEstrategico>();

            #endregion

            #region ModuloContrato.ContratosTaticos 

            yield return CreateSingleton<CasoUsoAlterarContratoTatico>();
            yield return CreateSingleton<CasoUsoAlterarStatusContratoTatico>();
            yield return CreateSingleton<CasoUsoAlterarDatasContratoTatico>();
            yield return CreateSingleton<CasoUsoAlterarNomeContratoTatico>();
            yield return CreateSingleton<CasoUsoCadastrarContratoTatico>();
            yield return CreateSingleton<CasoUsoDescadastrarContratoTatico>();

            #endregion

            #region ModuloContrato.ContratosOperacionais 

            yield return CreateSingleton<CasoUsoAlterarContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarStatusContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarDatasContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarNomeContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarMapaAplicacaoContratoOperacional>();
            yield return CreateSingleton<CasoUsoCadastrarContratoOperacional>();
            yield return CreateSingleton<CasoUsoDescadastrarContratoOperacional>();

            #endregion

            #region ModuloContrato.ReceitasContratoOperacional 

            // ReceitasContratoOperacional and ReceitasMissao mirror each other entry for entry:
            // Alterar, AlterarDosagemHectare, AlterarNumeroControlador, AlterarTotalProduto,
            // Cadastrar and Descadastrar, six apiece. Nothing here ties the two lists together, so
            // each is edited on its own.
            yield return CreateSingleton<CasoUsoAlterarReceitaContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarDosagemHectareReceitaContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarNumeroControladorReceitaContratoOperacional>();
            yield return CreateSingleton<CasoUsoAlterarTotalProdutoReceitaContratoOperacional>();
            yield return CreateSingleton<CasoUsoCadastrarReceitaContratoOperacional>();
            yield return CreateSingleton<CasoUsoDescadastrarReceitaContratoOperacional>();

            #endregion

            #region ModuloMissao.Missoes 

            yield return CreateSingleton<CasoUsoAlterarMissao>();
            yield return CreateSingleton<CasoUsoAlterarStatusMissao>();
            yield return CreateSingleton<CasoUsoAlterarDatasMissao>();
            yield return CreateSingleton<CasoUsoAlterarMapaAplicacaoMissao>();
            yield return CreateSingleton<CasoUsoAlterarNomeMissao>();
            yield return CreateSingleton<CasoUsoCadastrarMissao>();
            yield return CreateSingleton<CasoUsoDescadastrarMissao>();

            #endregion

            #region ModuloMissao.ReceitasMissao 

            yield return CreateSingleton<CasoUsoAlterarReceitaMissao>();
            yield return CreateSingleton<CasoUsoAlterarDosagemHectareReceitaMissao>();
            yield return CreateSingleton<CasoUsoAlterarNumeroControladorReceitaMissao>();
            yield return CreateSingleton<CasoUsoAlterarTotalProdutoReceitaMissao>();
            yield return CreateSingleton<CasoUsoCadastrarReceitaMissao>();
            yield return CreateSingleton<CasoUsoDescadastrarReceitaMissao>();

            #endregion

            #region ModuloAtividade.Operacoes 

            // Operacoes is one of three regions with an AlterarRecomendacao use case. The other
            // two variants, for Implemento and TipoImplemento, sit in the next two regions, each
            // beside an AlterarCaracteristicas entry.
            yield return CreateSingleton<CasoUsoAlterarOperacao>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelOperacao>();
            yield return CreateSingleton<CasoUsoAlterarNomeOperacao>();
            yield return CreateSingleton<CasoUsoAlterarRecomendacaoOperacao>();
            yield return CreateSingleton<CasoUsoCadastrarOperacao>();
            yield return CreateSingleton<CasoUsoDescadastrarOperacao>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelOperacao>();

            #endregion

            #region ModuloAtividade.ImplementosOperacao 

            yield return CreateSingleton<CasoUsoCadastrarImplementoOperacao>();
            yield return CreateSingleton<CasoUsoDescadastrarImplementoOperacao>();
            yield return CreateSingleton<CasoUsoAlterarCaracteristicasImplementoOperacao>();
            yield return CreateSingleton<CasoUsoAlterarRecomendacaoImplemento>();

            #endregion

            #region ModuloAtividade.TiposImplementoAtividade 

            yield return CreateSingleton<CasoUsoCadastrarTipoImplementoAtividade>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoImplementoAtividade>();
            yield return CreateSingleton<CasoUsoAlterarCaracteristicasTipoImplementoAtividade>();
            yield return CreateSingleton<CasoUsoAlterarRecomendacaoTipoImplemento>();

            #endregion

            #region ModuloAtividade.FrotasAtividade 

            yield return CreateSingleton<CasoUsoCadastrarFrotaAtividade>();
            yield return CreateSingleton<CasoUsoDescadastrarFrotaAtividade>();

            #endregion

            #region ModuloAtividade.ReceitasOperacao 

            yield return CreateSingleton<CasoUsoCadastrarReceitaOperacao>();
            yield return CreateSingleton<CasoUsoDescadastrarReceitaOperacao>();

            #endregion

            #region ModuloPlanejamento.OrdensServico 

            yield return CreateSingleton<CasoUsoAlterarOrdemServico>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelOrdemServico>();
            yield return CreateSingleton<CasoUsoAlterarNomeCurtoOrdemServico>();
            yield return CreateSingleton<CasoUsoAlterarNomeOrdemServico>();
            yield return CreateSingleton<CasoUsoCadastrarOrdemServico>();
            yield return CreateSingleton<CasoUsoDescadastrarOrdemServico>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelOrdemServico>();

            #endregion

            #region ModuloPlanejamento.FrentesTrabalhoOrdemServico 

            yield return CreateSingleton<CasoUsoCadastrarFrenteTrabalhoOrdemServico>();
            yield return CreateSingleton<CasoUsoDescadastrarFrenteTrabalhoOrdemServico>();

            #endregion

            #region ModuloPessoa.Pessoas 

            // Pessoas and Veiculos are the two twelve-entry regions. CadastrarPessoa and
            // CadastrarPessoaCompleta are separate types with separate registrations, as are the
            // two Redefinir use cases for login and senha. The region also yields two Reassociar
            // entries, for Cargo and Empresa.
            yield return CreateSingleton<CasoUsoAlterarPessoa>();
            yield return CreateSingleton<CasoUsoAlterarContatoPessoa>();
            yield return CreateSingleton<CasoUsoAlterarIdiomaPessoa>();
            yield return CreateSingleton<CasoUsoAlterarNomePessoa>();
            yield return CreateSingleton<CasoUsoAlterarNivelAcessoPessoa>();
            yield return CreateSingleton<CasoUsoCadastrarPessoa>();
            yield return CreateSingleton<CasoUsoCadastrarPessoaCompleta>();
            yield return CreateSingleton<CasoUsoDescadastrarPessoa>();
            yield return CreateSingleton<CasoUsoReassociarCargoPessoa>();
            yield return CreateSingleton<CasoUsoReassociarEmpresaPessoa>();
            yield return CreateSingleton<CasoUsoRedefinirLoginPessoa>();
            yield return CreateSingleton<CasoUsoRedefinirSenhaPessoa>();

            #endregion

            #region ModuloPlanejamento.Planejamentos 

            yield return CreateSingleton<CasoUsoAdicionarResponsavelPlanejamento>();
            yield return CreateSingleton<CasoUsoAlterarNomePlanejamento>();
            yield return CreateSingleton<CasoUsoCadastrarPlanejamento>();
            yield return CreateSingleton<CasoUsoDescadastrarPlanejamento>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelPlanejamento>();

            #endregion

            #region ModuloPlanejamento.Motoristas 

            yield return CreateSingleton<CasoUsoCadastrarMotorista>();
            yield return CreateSingleton<CasoUsoDescadastrarMotorista>();

            #endregion

            #region ModuloPlanejamento.FrentesTrabalhoPlanejamento 

            yield return CreateSingleton<CasoUsoCadastrarFrenteTrabalhoPlanejamento>();
            yield return CreateSingleton<CasoUsoDescadastrarFrenteTrabalhoPlanejamento>();

            #endregion

            #region ModuloProduto.Produtos 

            // Produtos adds AlterarUnidade. The next region lists CasoUsoAlterarItemsReceita
            // exactly as spelled, and that name must match the declared type for this line to
            // compile.
            yield return CreateSingleton<CasoUsoAlterarProduto>();
            yield return CreateSingleton<CasoUsoAlterarNomeProduto>();
            yield return CreateSingleton<CasoUsoAlterarUnidadeProduto>();
            yield return CreateSingleton<CasoUsoCadastrarProduto>();
            yield return CreateSingleton<CasoUsoDescadastrarProduto>();

            #endregion

            #region ModuloProduto.Receitas 

            yield return CreateSingleton<CasoUsoAlterarItemsReceita>();
            yield return CreateSingleton<CasoUsoAlterarNomeReceita>();
            yield return CreateSingleton<CasoUsoCadastrarReceita>();
            yield return CreateSingleton<CasoUsoDescadastrarReceita>();

            #endregion

            #region ModuloLocal.Talhoes 

            yield return CreateSingleton<CasoUsoAlterarTalhao>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelTalhao>();
            yield return CreateSingleton<CasoUsoAlterarAreaTalhao>();
            yield return CreateSingleton<CasoUsoAlterarContornoTalhao>();
            yield return CreateSingleton<CasoUsoAlterarNomeTalhao>();
            yield return CreateSingleton<CasoUsoCadastrarTalhao>();
            yield return CreateSingleton<CasoUsoDescadastrarTalhao>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelTalhao>();

            #endregion

            #region ModuloAtividade.TiposAtividade 

            yield return CreateSingleton<CasoUsoAlterarNomeTipoAtividade>();
            yield return CreateSingleton<CasoUsoCadastrarTipoAtividade>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoAtividade>();

            #endregion

            #region ModuloEvento.EventosAlarme 

            // Four of the five Eventos regions yield six entries each: AlterarNome, Alterar,
            // AlterarUnidadeMedida, AlterarValorPadrao, Cadastrar and Descadastrar.
            // EventosOcupacao has no AlterarValorPadrao and yields five. In these regions
            // AlterarNome comes before the generic Alterar, which only changes where each entry
            // falls in the sequence.
            yield return CreateSingleton<CasoUsoAlterarNomeEventoAlarme>();
            yield return CreateSingleton<CasoUsoAlterarEventoAlarme>();
            yield return CreateSingleton<CasoUsoAlterarUnidadeMedidaEventoAlarme>();
            yield return CreateSingleton<CasoUsoAlterarValorPadraoEventoAlarme>();
            yield return CreateSingleton<CasoUsoCadastrarEventoAlarme>();
            yield return CreateSingleton<CasoUsoDescadastrarEventoAlarme>();

            #endregion

            #region ModuloEvento.EventosGasto 

            yield return CreateSingleton<CasoUsoAlterarNomeEventoGasto>();
            yield return CreateSingleton<CasoUsoAlterarEventoGasto>();
            yield return CreateSingleton<CasoUsoAlterarUnidadeMedidaEventoGasto>();
            yield return CreateSingleton<CasoUsoAlterarValorPadraoEventoGasto>();
            yield return CreateSingleton<CasoUsoCadastrarEventoGasto>();
            yield return CreateSingleton<CasoUsoDescadastrarEventoGasto>();

            #endregion

            #region ModuloEvento.EventosManutencao 

            yield return CreateSingleton<CasoUsoAlterarNomeEventoManutencao>();
            yield return CreateSingleton<CasoUsoAlterarEventoManutencao>();
            yield return CreateSingleton<CasoUsoAlterarUnidadeMedidaEventoManutencao>();
            yield return CreateSingleton<CasoUsoAlterarValorPadraoEventoManutencao>();
            yield return CreateSingleton<CasoUsoCadastrarEventoManutencao>();
            yield return CreateSingleton<CasoUsoDescadastrarEventoManutencao>();

            #endregion

            #region ModuloEvento.EventosOcupacao 

            yield return CreateSingleton<CasoUsoAlterarNomeEventoOcupacao>();
            yield return CreateSingleton<CasoUsoAlterarEventoOcupacao>();
            yield return CreateSingleton<CasoUsoAlterarUnidadeMedidaEventoOcupacao>();
            yield return CreateSingleton<CasoUsoCadastrarEventoOcupacao>();
            yield return CreateSingleton<CasoUsoDescadastrarEventoOcupacao>();

            #endregion

            #region ModuloEvento.EventosSensor 

            yield return CreateSingleton<CasoUsoAlterarNomeEventoSensor>();
            yield return CreateSingleton<CasoUsoAlterarEventoSensor>();
            yield return CreateSingleton<CasoUsoAlterarUnidadeMedidaEventoSensor>();
            yield return CreateSingleton<CasoUsoAlterarValorPadraoEventoSensor>();
            yield return CreateSingleton<CasoUsoCadastrarEventoSensor>();
            yield return CreateSingleton<CasoUsoDescadastrarEventoSensor>();

            #endregion

            #region ModuloAtividade.TiposImplemento 

            // TiposImplemento yields four entries: the AlterarNome, Cadastrar and Descadastrar
            // trio plus ReassociarChecklistImplemento, the Implemento-named match of the
            // ReassociarChecklistVeiculo entry under Frotas.
            yield return CreateSingleton<CasoUsoAlterarNomeTipoImplemento>();
            yield return CreateSingleton<CasoUsoCadastrarTipoImplemento>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoImplemento>();
            yield return CreateSingleton<CasoUsoReassociarChecklistImplemento>();

            #endregion

            #region ModuloProduto.TiposProduto 

            // Like CategoriasProduto and TiposAtividade, this region yields only the AlterarNome,
            // Cadastrar and Descadastrar trio.
            yield return CreateSingleton<CasoUsoAlterarNomeTipoProduto>();
            yield return CreateSingleton<CasoUsoCadastrarTipoProduto>();
            yield return CreateSingleton<CasoUsoDescadastrarTipoProduto>();

            #endregion

            #region ModuloEmpresa.Turnos 

            // Turnos yields eight entries, and AlterarHorario appears only here. ReassociarEmpresa
            // comes before Cadastrar here, but after Descadastrar in Dispositivos, Fazendas,
            // Implementos and Veiculos; the difference only moves its place in the sequence.
            yield return CreateSingleton<CasoUsoAlterarTurno>();
            yield return CreateSingleton<CasoUsoAdicionarResponsavelTurno>();
            yield return CreateSingleton<CasoUsoAlterarHorarioTurno>();
            yield return CreateSingleton<CasoUsoAlterarNomeTurno>();
            yield return CreateSingleton<CasoUsoReassociarEmpresaTurno>();
            yield return CreateSingleton<CasoUsoCadastrarTurno>();
            yield return CreateSingleton<CasoUsoDescadastrarTurno>();
            yield return CreateSingleton<CasoUsoRemoverResponsavelTurno>();

            #endregion

            #region ModuloVeiculo.Veiculos 

            // Veiculos yields twelve entries: Cadastrar in plain and Completo forms,
            // AlterarComportamento for Atividade and for Telemetria, AlterarCaracteristicas, two
            // Reassociar use cases for Empresa and Frota, and both AlterarFrenteTrabalho and
            // RegistrarFrenteTrabalho. RegistrarFrenteTrabalhoVeiculo is the only Registrar use
            // case in the whole sequence.
            yield return CreateSingleton<CasoUsoAlterarVeiculo>();
            yield return CreateSingleton<CasoUsoAlterarCaracteristicasVeiculo>();
            yield return CreateSingleton<CasoUsoAlterarComportamentoAtividadeVeiculo>();
            yield return CreateSingleton<CasoUsoAlterarComportamentoTelemetriaVeiculo>();
            yield return CreateSingleton<CasoUsoAlterarNomeVeiculo>();
            yield return CreateSingleton<CasoUsoCadastrarVeiculo>();
            yield return CreateSingleton<CasoUsoCadastrarVeiculoCompleto>();
            yield return CreateSingleton<CasoUsoDescadastrarVeiculo>();
            yield return CreateSingleton<CasoUsoReassociarEmpresaVeiculo>();
            yield return CreateSingleton<CasoUsoReassociarFrotaVeiculo>();
            yield return CreateSingleton<CasoUsoAlterarFrenteTrabalhoVeiculo>();
            yield return CreateSingleton<CasoUsoRegistrarFrenteTrabalhoVeiculo>();

            #endregion

            #region ModuloChecklist.ChecklistsImplemento 

            // The four checklist regions, for Implemento and Veiculo checklists and their items,
            // each yield the AlterarNome, Cadastrar and Descadastrar trio, twelve registrations in
            // all.
            yield return CreateSingleton<CasoUsoAlterarNomeChecklistImplemento>();
            yield return CreateSingleton<CasoUsoCadastrarChecklistImplemento>();
            yield return CreateSingleton<CasoUsoDescadastrarChecklistImplemento>();

            #endregion

            #region ModuloChecklist.ItensChecklistImplemento 

            yield return CreateSingleton<CasoUsoAlterarNomeItemChecklistImplemento>();
            yield return CreateSingleton<CasoUsoCadastrarItemChecklistImplemento>();
            yield return CreateSingleton<CasoUsoDescadastrarItemChecklistImplemento>();

            #endregion

            #region ModuloChecklist.ChecklistsVeiculo 

            yield return CreateSingleton<CasoUsoAlterarNomeChecklistVeiculo>();
            yield return CreateSingleton<CasoUsoCadastrarChecklistVeiculo>();
            yield return CreateSingleton<CasoUsoDescadastrarChecklistVeiculo>();

            #endregion

            #region ModuloChecklist.ItensChecklistVeiculo 

            yield return CreateSingleton<CasoUsoAlterarNomeItemChecklistVeiculo>();
            yield return CreateSingleton<CasoUsoCadastrarItemChecklistVeiculo>();
            yield return CreateSingleton<CasoUsoDescadastrarItemChecklistVeiculo>();

            #endregion

            #region ModuloConfiguracaoOperacao.ConfiguracoesOperacao 

            // ConfiguracoesOperacao and ProdutosAplicacao yield the three-entry trio. Each of the
            // seven regions after them yields four: the two Secoes regions add
            // AlterarConfiguracao, while Controladores and the four Sensores regions add
            // AlterarNumero.
            yield return CreateSingleton<CasoUsoAlterarNomeConfiguracaoOperacao>();
            yield return CreateSingleton<CasoUsoCadastrarConfiguracaoOperacao>();
            yield return CreateSingleton<CasoUsoDescadastrarConfiguracaoOperacao>();

            #endregion

            #region ModuloConfiguracaoOperacao.ProdutosAplicacao 

            yield return CreateSingleton<CasoUsoAlterarNomeProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoCadastrarProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoDescadastrarProdutoAplicacao>();

            #endregion

            #region ModuloConfiguracaoOperacao.SecoesProdutoAplicacao 

            yield return CreateSingleton<CasoUsoAlterarNomeSecaoProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoAlterarConfiguracaoSecaoProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoCadastrarSecaoProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoDescadastrarSecaoProdutoAplicacao>();

            #endregion

            #region ModuloConfiguracaoOperacao.Controladores 

            yield return CreateSingleton<CasoUsoAlterarNomeControlador>();
            yield return CreateSingleton<CasoUsoAlterarNumeroControlador>();
            yield return CreateSingleton<CasoUsoCadastrarControlador>();
            yield return CreateSingleton<CasoUsoDescadastrarControlador>();

            #endregion

            #region ModuloConfiguracaoOperacao.SecoesControlador 

            yield return CreateSingleton<CasoUsoAlterarNomeSecaoControlador>();
            yield return CreateSingleton<CasoUsoAlterarConfiguracaoSecaoControlador>();
            yield return CreateSingleton<CasoUsoCadastrarSecaoControlador>();
            yield return CreateSingleton<CasoUsoDescadastrarSecaoControlador>();

            #endregion

            #region ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao 

            // The four Sensores regions differ only in the owner suffix of each type name. Because
            // every namespace is imported without qualification, a new type whose simple name
            // matched one in another imported namespace would be an ambiguous reference and would
            // not compile until qualified.
            yield return CreateSingleton<CasoUsoAlterarNomeSensorConfiguracaoOperacao>();
            yield return CreateSingleton<CasoUsoAlterarNumeroSensorConfiguracaoOperacao>();
            yield return CreateSingleton<CasoUsoCadastrarSensorConfiguracaoOperacao>();
            yield return CreateSingleton<CasoUsoDescadastrarSensorConfiguracaoOperacao>();

            #endregion

            #region ModuloConfiguracaoOperacao.SensoresProdutoAplicacao 

            yield return CreateSingleton<CasoUsoAlterarNomeSensorProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoAlterarNumeroSensorProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoCadastrarSensorProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoDescadastrarSensorProdutoAplicacao>();

            #endregion

            #region ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao 

            yield return CreateSingleton<CasoUsoAlterarNomeSensorSecaoProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoAlterarNumeroSensorSecaoProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoCadastrarSensorSecaoProdutoAplicacao>();
            yield return CreateSingleton<CasoUsoDescadastrarSensorSecaoProdutoAplicacao>();

            #endregion

            #region ModuloConfiguracaoOperacao.SensoresControlador 

            yield return CreateSingleton<CasoUsoAlterarNomeSensorControlador>();
            yield return CreateSingleton<CasoUsoAlterarNumeroSensorControlador>();
            yield return CreateSingleton<CasoUsoCadastrarSensorControlador>();
            yield return CreateSingleton<CasoUsoDescadastrarSensorControlador>();

            #endregion

            #region ModuloVersionamento.Versionamento
            // EstruturaDeDados is the only type in the list without the CasoUso prefix, yet it
            // goes through the same CreateSingleton helper as the use cases. These three are the
            // last entries yielded; after them the method ends and enumeration stops.
            yield return CreateSingleton<EstruturaDeDados>();
            yield return CreateSingleton<CasoUsoInicializarDados>();
            yield return CreateSingleton<CasoUsoObterVersao>();
            #endregion
        }
    }
}
