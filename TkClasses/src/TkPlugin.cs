/*
 * Gives plug-ins access to the model and its viewports, and lets them ask the user to pick an
 * object, a line or a point. Each request stores the plug-in's callback in a public delegate
 * field, clears pending command data on every viewport, shows the instruction text and hooks a
 * private handler into the viewports. When a pick arrives, that handler clears command data again
 * and forwards the pick to the stored callback, showing a message if the callback throws. Only one
 * callback of each kind is kept, so a new request replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviNia;
using TsDraft;
using devDept.Geometry;

namespace TkClasses
{
  public class TkPlugin
  {
    TkModel model;

    public delegate void FuncSelectTkObject(TkObject tk);
    public FuncSelectTkObject DelegateSelectTkObject = null;

    public delegate void FuncSelectLinha(Point3D p1, Point3D p2);
    public FuncSelectLinha DelegateSelectLinha = null;

    public delegate void FuncSelectPoint(Point3D ponto);
    public FuncSelectPoint DelegateSelectPoint = null;

    public TkPlugin(TkModel model)
    {
      this.model = model;
    }

    public TkViewPort Viewport
    {
      get { return model.ViewPorts.GetMainTkViewPort(); }
    }

    public TkModel Model
    {
      get { return model; }
    }

    private TkViewPort TkVp
    {
      get { return model.ViewPorts.GetMainTkViewPort(); }
    }

    /// <summary>
    /// Keys the viewports by view name; when two views share a name, only the first viewport is
    /// kept.
    /// </summary>
    public Dictionary<string, TkViewPort> ListViewports()
    {
      Dictionary<string, TkViewPort> dic = new Dictionary<string, TkViewPort>();

      foreach (TkViewPort vp in model.ViewPorts)
      {
        if (dic.ContainsKey(vp.View.Nome) == false)
          dic.Add(vp.View.Nome, vp);
      }

      return dic;

    }

    /// <summary>
    /// Collects the IDs of selected components, whether a component is picked directly or through
    /// one of its parts (Status.Componente &gt; 0), without duplicates. It then returns the
    /// plug-ins of those components whose exact runtime type equals tipo, so subclasses of tipo do
    /// not match. It works on TkModel.Current, not on any instance's model.
    /// </summary>
    public static List<IGalmerenPluginComponente10> GetListComponentesSelecionados(Type tipo)
    {
      List<IGalmerenPluginComponente10> li = new List<IGalmerenPluginComponente10>();

      TkViewPort vp = TkModel.Current.ViewPorts.GetMainTkViewPort();
      List<int> lidComp = new List<int>();

      foreach (devDept.Eyeshot.Entities.Entity ent in vp.Entities)
      {
        if (ent.Selected == false) continue;

        if (ent.EntityData is TkObject)
        {
          TkObject tk = ent.EntityData as TkObject;

          if (tk is TkComponent)
          {
            var comp = tk as TkComponent;
            if (lidComp.Contains(comp.Identificador.ID) == false)
              lidComp.Add(comp.Identificador.ID);
          }

          //Pode estar selecionada uma parte do componente
          if (tk.Status.Componente > 0)
          {
            if (lidComp.Contains(tk.Status.Componente) == false)
              lidComp.Add(tk.Status.Componente);
          }
        }
      }

      foreach (int id in lidComp)
      {
        TkObject tkObj = TkModel.Current.TkObjects.FindID(id);
        if (tkObj is TkComponent)
        {
          var comp = tkObj as TkComponent;
          IGalmerenPluginComponente10 plug = comp.Plugin as IGalmerenPluginComponente10;

          // A component whose plug-in DLL was not found when the model was opened has no plugin
          // and is skipped.
          if (plug != null && plug.GetType() == tipo)
            li.Add(plug);
        }
      }

      return li;
    }



    public static void AddUndo(cCommand undoCommand)
    {
      DorviNia.UndoManager.AddUndoComm(undoCommand);

    }

    /// <summary>
    /// Queues the work on the main viewport's ListDoWork; it does nothing when there is no main
    /// viewport.
    /// </summary>
    public void AddWork(TsDraft.DelegateDoWork work)
    {
      if (TkVp == null) return;
      TkVp.ListDoWork.Add(work);
    }

    /// <summary>
    /// The selection handler is not attached here. SolicitaSelec is queued on the model's global
    /// work list, so the handler is hooked only when that list runs.
    /// </summary>
    public void SelectTkObject(string Instrucao, FuncSelectTkObject func)
    {
      if (TkVp == null) return;

      model.ListGlobalDoWork.Add(new DelegateDoWork(SolicitaSelec));

      DelegateSelectTkObject = func;
      foreach (TkViewPort vp in model.ViewPorts)
      {
        vp.ClearAllPreviousCommandData(true);

        vp.HelpToUser = Instrucao;
      }
    }

    /// <summary>
    /// Hooks SelecionaTkObj as the single-entity selection handler on every viewport, not just the
    /// main one.
    /// </summary>
    protected void SolicitaSelec()
    {
      if (TkVp == null) return;

      foreach (TkViewPort vp in model.ViewPorts)
        vp.SelectSingleEntity = SelecionaTkObj;
    }

    /// <summary>
    /// Switches every viewport into line-input mode; SelecionaLinha receives the two picked points.
    /// </summary>
    public void GetLinha(string Instrucao, FuncSelectLinha func)
    {
      if (TkVp == null) return;
      foreach (TkViewPort vp in model.ViewPorts)
      {
        vp.ClearAllPreviousCommandData(true);
        vp.gettingLine = true;
        vp.GetLineFunc= SelecionaLinha;
        vp.HelpToUser = Instrucao;
      }

      // Stored after the viewports are hooked; it is called only later, once the user has picked
      // the line.
      DelegateSelectLinha = func;     
    }

    public void GetPoint(string Instrucao, FuncSelectPoint func)
    {
      if (TkVp == null) return;
      foreach (TkViewPort vp in model.ViewPorts)
      {
        vp.ClearAllPreviousCommandData(true);
        vp.gettingPoint = true;
        vp.GetPointFunc = SelecionaPonto;
        vp.HelpToUser = Instrucao;
      }

      DelegateSelectPoint = func;
    }

    /// <summary>
    /// Entities whose EntityData is not a TkObject are ignored. Any exception from the callback is
    /// reported to the user and not rethrown.
    /// </summary>
    private void SelecionaTkObj(devDept.Eyeshot.Entities.Entity ent)
    {
      try
      {
        if (ent.EntityData is TkObject)
          DelegateSelectTkObject((TkObject)ent.EntityData);

      }
      catch
      {
        DorviNia.TsShowDialog.Message("Erro no acesso à função do Plugin");
      }
    }

    private void SelecionaLinha(Point3D p1, Point3D p2, out bool ClearCommands)
    {
      // Always reports false to the viewport, after clearing command data on every viewport.
      ClearCommands = false;

      foreach (TkViewPort vp in model.ViewPorts)
             vp.ClearAllPreviousCommandData(true);

      try
      {
        DelegateSelectLinha(p1, p2);
      }
      catch
      {
        DorviNia.TsShowDialog.Message("Erro no acesso à função do Plugin");
      }
    }

    private void SelecionaPonto(Point3D pto, out bool ClearCommands)
    {
      // Same sequence as SelecionaLinha: report false, clear every viewport, then forward the
      // point to the plug-in's callback.
      ClearCommands = false;

      foreach (TkViewPort vp in model.ViewPorts)          
          vp.ClearAllPreviousCommandData(true);

      try
      {
        DelegateSelectPoint(pto);
      }
      catch
      {
        DorviNia.TsShowDialog.Message("Erro no acesso á função do Plugin");
      }
    }
  }
}
