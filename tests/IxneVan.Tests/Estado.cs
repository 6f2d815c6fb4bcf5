/*
 * Creates an empty temporary folder, makes it the process's current directory and returns its
 * path. Before returning, it sets the static fields the tests touch back to fixed values: null,
 * zero, false, 5123 or new empty lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EzTechInterop;
using IxneVan.To;

namespace IxneVan.Tests
{
    /// <summary>
    /// Prepara cada teste como um início limpo do programa: uma pasta de trabalho nova e o estado
    /// estático zerado, para que nenhum teste dependa de outro.
    /// </summary>
    internal static class Estado
    {
        public static string NovaPasta()
        {
            // A GUID in N format gives 32 hex digits with no dashes, so every call gets a distinct
            // folder.
            string pasta = Path.Combine(Path.GetTempPath(), "ixnevan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            // The current directory applies to the whole process. Relative names such as
            // ABASTECIMENTO.QSQ therefore resolve here, and tests must not run in parallel.
            Directory.SetCurrentDirectory(pasta);

            Controller.porta = null;
            Controller.CONFIG_AUT = null;
            Controller.CONFIG_ENVIA_PETROS = null;
            Controller.cartoes = new List<Cartoes>();
            Controller.bicos = new List<Bico>();
            Controller.produtos = new List<Produto>();
            Controller.config_bombas = new List<string>();
            Controller.logTextBox = null;
            Controller.labelLog = null;
            CompanyTec.IpCBC = null;
            CompanyTec.PortCBC = 0;
            CompanyTec.clientSocket = null;
            CompanyTec.portaSerial = null;
            CompanyTec.statusPista = null;
            CompanyTec.automacaoConectada = false;
            CompanyTec.contadorTimeout = 0;
            PumpService.deviceAddress = null;
            PumpService.devicePort = 5123;
            Form1.check_Conexao_Automacao = false;
            Form1.contador = 0;
            return pasta;
        }
    }
}
