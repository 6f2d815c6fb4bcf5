/*
 * Holds the per-nozzle status type that ObtemSituacaoPista fills from the characters of the status
 * reply.
 */
namespace IxneVan
{
    public class CompanyTecHelper
    {
        public enum TipoStatusBico
        {
            /// <summary>
            /// Erro is 0, so a default StatusBico reads as Erro with LadoBomba 0.
            /// </summary>
            Erro = 0,
            Abastecendo,
            AguardandoAutorizacao,
            Bloqueado,
            Liberado,
            AbastecimentoConcluido,
            ProntaAbastecer,
            BombaOffLine

        }

        public struct StatusBico
        {
            int ladoBomba;
            TipoStatusBico status;

            public int LadoBomba { get => ladoBomba; set => ladoBomba = value; }
            public TipoStatusBico Status { get => status; set => status = value; }
        }

     }
}
