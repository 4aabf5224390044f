using System.Collections.Generic;
using System.Text;
using DorviNia;
using TsDraft;
using TkLanguages;

namespace TkClasses {
  /// <summary>
  /// Lista de comandos para Undo
  /// (não é para usar o ITsklaiPluginUndo como as conexões)
  /// </summary>
  public class UndoList : cCommand {
    /// <summary>
    /// Commands run in list order for both undo and redo; the list is held by reference, not
    /// copied.
    /// </summary>
    List<cCommand> listUndos;

    /// <summary>
    /// Construtor
    /// </summary>
    public UndoList(List<cCommand> listUndos) {
      this.listUndos = listUndos;
    }

    /// <summary>
    /// Desfaz o comando (Undo)
    /// </summary>
    public void Undo() {
      foreach (cCommand cc in listUndos) cc.Undo();
    }

    /// <summary>
    /// Refaz o comando (Redo)
    /// </summary>
    public void ReDo() {
      foreach (cCommand cc in listUndos) cc.ReDo();
    }
  }

  /// <summary>
  /// Undo/Redo para a remoção de uma peça de um parafuso
  /// </summary>
  public class UndoRemovePartBolt : cCommand {
    /// <summary>
    /// Undo re-adds the part and redo removes it again; both redraw so the view matches.
    /// </summary>
    TkBoltGroup paraf;
    TkObject    part;

    /// <summary>
    /// Construtor
    /// </summary>
    public UndoRemovePartBolt(TkBoltGroup paraf, TkObject part) {
      this.paraf = paraf;
      this.part = part;
    }

    /// <summary>
    /// Desfaz o comando (Undo)
    /// </summary>
    public void Undo() {
      paraf.AddPart(part);
      paraf.Redraw();
    }

    /// <summary>
    /// Refaz o comando (Redo)
    /// </summary>
    public void ReDo() {
      paraf.RemovePart(part);
      paraf.Redraw();
    }
  }

  /// <summary>
  /// Undo/Redo para a adição de uma conexão
  /// </summary>
  public class UndoAddConnection : cCommand {
    IGalmerenPluginComponente10  con;
    TkComponent               tkc = null;

    /// <summary>
    /// Construtor
    /// </summary>
    public UndoAddConnection(IGalmerenPluginComponente10 con) {
      this.con = con;
      // The component is looked up once, now; if none is found, undo and redo only act on the
      // connection.
      tkc = TkModel.Current.TkObjects.FindComponente(con);
    }

    /// <summary>
    /// Desfaz o comando (Undo)
    /// </summary>
    public void Undo() {
      // The connection is undone before its component is erased; redo restores it before drawing.
      con.UndoConnection();
      if (tkc != null) tkc.RemoveAndErase();
      TkModel.Current.ViewPorts.AddMessage("Undo: " + cLanguage.GetString("UndoAddConn") + " " + con.GetNome());
    }

    /// <summary>
    /// Refaz o comando (Redo)
    /// </summary>
    public void ReDo() {
      con.RedoConnection();
      if (tkc != null) tkc.InsertAndDraw();
      TkModel.Current.ViewPorts.AddMessage("Redo: " + cLanguage.GetString("UndoAddConn") + " " + con.GetNome());
    }
  }

  /// <summary>
  /// Undo/Redo para a repetição da UndoUndoTkMacro
  /// </summary>
  public class UndoUndoTkMacro : cCommand {
    /// <summary>
    /// As macros :)
    /// </summary>
    List<TkMacro> macros;

    /// <summary>
    /// Construção
    /// </summary>
    public UndoUndoTkMacro(List<TkMacro> macros) {
      this.macros = macros;
    }

    /// <summary>
    /// Desfaz o comando (Undo)
    /// </summary>
    public void Undo() {
      // Undoing this step redoes each macro, and redoing it undoes them: it reverses an earlier
      // macro undo.
      foreach (TkMacro macro in macros) {
        macro.RedoMacro();
        macro.InsertAndDraw();
      }
    }

    /// <summary>
    /// Refaz o comando (Redo)
    /// </summary>
    public void ReDo() {
      foreach (TkMacro macro in macros) {
        // Each macro is undone before it is removed from the model and erased.
        macro.UndoMacro();
        macro.RemoveAndErase();
      }
    }
  }

  /// <summary>
  /// Undo/Redo para a remoção de uma TkMacro
  /// </summary>
  public class UndoDeleteTkMacro : cCommand {
    /// <summary>
    /// As macros :)
    /// </summary>
    List<TkMacro> macros;

    /// <summary>
    /// Construção
    /// </summary>
    public UndoDeleteTkMacro(List<TkMacro> macros) {
      this.macros = macros;
    }

    /// <summary>
    /// Desfaz o comando (Undo)
    /// </summary>
    public void Undo() {
      foreach (TkMacro macro in macros) {
        // The macro is reinserted before Atualiza runs, so the update acts on a macro already in
        // the model.
        macro.InsertAndDraw();
        macro.Atualiza();
      }
    }

    /// <summary>
    /// Refaz o comando (Redo)
    /// </summary>
    public void ReDo() {
      foreach (TkMacro macro in macros) macro.RemoveAndErase();
    }
  }
}
