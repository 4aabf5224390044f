/*
 * Keeps a process-wide table mapping part class names to display colors. The table is held as two
 * parallel arrays that must stay the same length and order. Lookups fall back to gray, and setting
 * a color updates or appends an entry and recolors matching entities in every viewport of the
 * current model. The table can be written to and read from a binary file holding a signature
 * string, a version byte, an entry count, and then each name followed by its color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DorviNia;

namespace TkClasses
{
public static class PartClasses
{
    static readonly Dados dados = new Dados();
    static readonly string assinatura = "jhtTrFD$ew&";
    /// <summary>
    /// Linear search by exact name: "4" gives Blue from the defaults, and an unknown "10" gives
    /// Gray.
    /// </summary>
    internal static Color ColorByClasse(string classe)
    {
        for(int c = 0; c < dados.classeName.Length; c++) {
            if(classe == dados.classeName[c]) return(dados.classeColor[c]);
        }
        return(Color.Gray);
    }
    internal static void DefineCor(string classe, Color cor)
    {
        if(dados.classeName.Contains(classe)) {
            for(int i = 0; i < dados.classeName.Length; i++) {
                if(dados.classeName[i] == classe) {
                    dados.classeColor[i] = cor;
                    break;
                }
            }
        }
        else {
            // A new class is appended to both arrays together, so index i still pairs a name with
            // its color.
            List<string> names = dados.classeName.ToList<string>();
            List<Color>  list  = dados.classeColor.ToList<Color>();
            names.Add(classe);
            list.Add(cor);
            dados.classeName  = names.ToArray();
            dados.classeColor = list.ToArray();
        }
        AtualizaCorClasse(classe, cor);
    }
    static void AtualizaCorClasse(string classe, Color cor)
    {
        foreach(TkViewPort vp in TkModel.Current.ViewPorts) {
            foreach(devDept.Eyeshot.Entities.Entity ent in vp.Entities) {
                if(ent.EntityData is TkObject) {
                    TkObject tk = ent.EntityData as TkObject;
                    // Only entities whose data is a TkObject of that class are recolored, and each
                    // viewport is then invalidated to repaint.
                    if(tk.Classe == classe) ent.Color = cor;
                }
            }
            vp.Invalidate();
        }
    }
    internal static void Save(string fileName)
    {
        FileStream fstream = null;
        // Any exception while writing closes the stream and deletes the file.
        try
        {
            fstream = new FileStream(fileName, FileMode.Create);
            BinaryWriter save = new BinaryWriter(fstream);
            save.Write(assinatura);
            save.Write((byte)0);
            // The count comes before the entries, so Load can size its arrays before reading them.
            save.Write(dados.classeName.Length);
            for(int i = 0; i < dados.classeName.Length; i++) {
                save.Write(dados.classeName[i]);
                if(!LoadSave.SaveCor(save, dados.classeColor[i])) {
                    fstream.Close();
                    return;
                }
            }
            fstream.Close();
        }
        catch { fstream?.Close(); File.Delete(fileName); }
    }

    public static void Load(string fileName)
    {
        FileStream fstream = null;
        try
        {
            fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader load = new BinaryReader(fstream);
            // A file whose first string is not the signature is ignored, and the table stays as it
            // was.
            if(load.ReadString() != assinatura) return;
            Byte    version = load.ReadByte();
            int num = load.ReadInt32();
            // The existing arrays are replaced before any entries are read. Exceptions are
            // swallowed, and the stream is closed in finally.
            dados.classeName  = new string[num];
            dados.classeColor = new Color[num];
            for(int i = 0; i < num; i++) {
                dados.classeName[i] = load.ReadString();
                if(!LoadSave.ReadCor(load, out dados.classeColor[i])) {
                    fstream.Close();
                    return;
                }
            }
        }
        catch { }
        finally { fstream?.Close(); }
    }
    class Dados
    {
        /// <summary>
        /// The defaults pair eleven names with eleven colors by index, so "2" is red and "99" is
        /// light gray.
        /// </summary>
        public string[] classeName  { get; set; } =  { "2", "3", "4", "5", "6", "7", "8", "9", "12", "13", "99" };
        public Color[]  classeColor { get; set; } =  { Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Yellow, Color.Magenta, Color.DarkGray, Color.Pink, Color.Purple, Color.Orange, Color.LightGray };
    }
}
}
