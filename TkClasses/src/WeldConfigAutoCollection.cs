using devDept.Eyeshot;
using System;
using System.Collections.Generic;

namespace TkClasses
{
    /// <summary>
    /// Coleção de configurações de soldas automáticas.
    /// </summary>
    public class WeldConfigAutoCollection : ILoadSaveClass
    {
        /// <summary>
        /// Caminho do arquivo de configurações de soldas automáticas.
        /// </summary>
        public static readonly string FileName = @"C:\Zalnovan\AutomaticWeld.dat";

        /// <summary>
        /// Written first by Save and checked first by Load; a file whose first string differs is
        /// rejected and the two default configurations are built instead.
        /// </summary>
        private static readonly string assinatura = "hjw4";
        private List<WeldConfigAuto> listConfigAuto;

        /// <summary>
        /// Cria uma coleção com base no arquivo FileName. Caso não consiga ler, será criada uma coleção com dois padrões.
        /// </summary>
        public WeldConfigAutoCollection()
        {
            // The list must exist before LoadFromFile, because Load appends to it; a partial load
            // can leave some entries in it before CreateDefault adds the defaults.
            listConfigAuto = new List<WeldConfigAuto>();
            if (!LoadSaveClass.LoadFromFile(FileName, this))
                CreateDefault();
        }
        /// <summary>
        /// Salvar a configuração em FileName.
        /// </summary>
        public void SaveConfig()
        {
            LoadSaveClass.SaveToFile(FileName, this);
        }
        /// <summary>
        /// Adiciona wca à coleção se ele não estiver incluido.
        /// </summary>
        /// <param name="wca">A nova configuração.</param>
        public void AddIfNew(WeldConfigAuto wca)
        {
            // Contains uses the equality of WeldConfigAuto, so two distinct objects with the same
            // name can both be added unless that type overrides Equals.
            if (!listConfigAuto.Contains(wca))
                listConfigAuto.Add(wca);
        }
        /// <summary>
        /// Lista os nomes das configurações que estão na coleção.
        /// </summary>
        /// <returns>Lista dos nomes.</returns>
        public string[] GetNames()
        {
            string[] lista = new string[listConfigAuto.Count];
            int i = 0;
            foreach (var item in listConfigAuto)
                lista[i++] = item.NameConfig;
            return lista;
        }
        /// <summary>
        /// Encontrar uma configuração com base no nome.
        /// </summary>
        /// <param name="configName">O nome da configuração.</param>
        /// <returns>A configuração encontrada ou null se não existir.</returns>
        public WeldConfigAuto FindConfigName(string configName)
        {
            foreach (var item in listConfigAuto)
            {
                if (item.NameConfig == configName)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Excluir uma configuração com base no nome.
        /// </summary>
        /// <param name="configName">O nome da configuração.</param>
        public void DeleteConfigName(string configName)
        {
            // Only the first configuration with the given name is removed; returning right after
            // Remove avoids changing the list during the foreach enumeration.
            foreach (var item in listConfigAuto)
            {
                if (item.NameConfig == configName)
                {
                    listConfigAuto.Remove(item);
                    return;
                }
            }
        }

        private void CreateDefault()
        {
            // Each entry maps a plate thickness to fillet sizes on both sides; for example,
            // thickness 9.5 gives 7 above and 7 below in config 1 and 5 and 5 in config 2.
            var tp = TkWelds.WeldTypes.WeldTypeEnum.Fillet;

            var wca1 = new WeldConfigAuto("Weld auto config 1");
            wca1.Add(6.3, CriaSolda(5, 5, tp, tp));
            wca1.Add(7.9, CriaSolda(6, 6, tp, tp));
            wca1.Add(9.5, CriaSolda(7, 7, tp, tp));
            wca1.Add(10.5, CriaSolda(8, 8, tp, tp));
            wca1.Add(12.5, CriaSolda(10, 10, tp, tp));
            wca1.Add(14, CriaSolda(11, 11, tp, tp));
            wca1.Add(16, CriaSolda(13, 13, tp, tp));
            wca1.Add(18, CriaSolda(14, 14, tp, tp));
            listConfigAuto.Add(wca1);

            var wca2 = new WeldConfigAuto("Weld auto config 2");
            wca2.Add(6.3, CriaSolda(4, 4, tp, tp));
            wca2.Add(7.9, CriaSolda(5, 5, tp, tp));
            wca2.Add(9.5, CriaSolda(5, 5, tp, tp));
            wca2.Add(10.5, CriaSolda(6, 6, tp, tp));
            wca2.Add(12.5, CriaSolda(7, 7, tp, tp));
            wca2.Add(14, CriaSolda(8, 8, tp, tp));
            wca2.Add(16, CriaSolda(10, 10, tp, tp));
            wca2.Add(18, CriaSolda(11, 11, tp, tp));
            listConfigAuto.Add(wca2);
        }
        /// <summary>
        /// The weld takes part IDs 0 and 0 because it is only a size and type preset, not a weld
        /// between real parts.
        /// </summary>
        private static TkSolda CriaSolda(double SizeAbove, double SizeBelow, TkWelds.WeldTypes.WeldTypeEnum TypeAbove, TkWelds.WeldTypes.WeldTypeEnum TypeBelow)
        {
            return new TkSolda(0, 0, (devDept.Geometry.Plane)null)
            {
                Above = new LadoDaSolda { Size = SizeAbove, Type = TypeAbove },
                Below = new LadoDaSolda { Size = SizeBelow, Type = TypeBelow }
            };
        }

        //ILoadSaveClass Members

        /// <summary>
        /// Escreve no BinaryWriter o objeto.
        /// </summary>
        /// <param name="writer">Objeto de escrita.</param>
        /// <returns>Retorna true se tiver gravado com sucesso.</returns>
        public bool Save(System.IO.BinaryWriter writer)
        {
            try
            {
                // The layout is the signature, one sub-version byte, the count, then each
                // configuration; Load reads the same fields in this order.
                writer.Write(assinatura);
                writer.Write((byte)0);
                writer.Write(listConfigAuto.Count);
                foreach (var wca in listConfigAuto)
                {
                    // A failing configuration stops the write and returns false, which can leave a
                    // truncated file behind.
                    if (!wca.Save(writer)) return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// A partir de um BinaryReader se configura com base em um Save anterior.
        /// </summary>
        /// <param name="reader">Objeto de leitura.</param>
        public bool Load(System.IO.BinaryReader reader)
        {
            try
            {
                if (reader.ReadString() != assinatura) return false;
                // The sub-version byte is read so the stream stays aligned, but it does not change
                // how the rest is read.
                var subVersion = reader.ReadByte();
                var qdt = reader.ReadInt32();
                for (int i = 0; i < qdt; i++)
                {
                    var wca = new WeldConfigAuto(null);
                    // On failure, the configurations read before it stay in the list.
                    if (!wca.Load(reader)) return false;
                    listConfigAuto.Add(wca);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
