/*
 * Computes the positions and Inverte1/Inverte2 flags of the two members of a TkBarraTwin for this
 * class's layout. Its offset rules match TwinPositionU1, but each case chooses different rotations
 * and sides. CalcPosition wraps DoCalcPosition, which requires IsCantoneira and builds plane and
 * depth offsets from the twin's displacements and half the spacing. It then sets each member from
 * the twin's rotation and the verticality of its geometry. A failed IsCantoneira shows a localized
 * message and leaves the defaults.
 */
using System.Text;
using DorviNia;
using TkLanguages;

namespace TkClasses {
  class TwinPositionU2 : TwinPosition {
    private TwinPositionU2(TkBarraTwin twin) : base(twin) { }

    public static void CalcPosition(TkBarraTwin twin, 
            out TkPosition position1, out TkPosition position2,
            out bool Inverte1, out bool Inverte2) {
      // Outputs are assigned on every path, because DoCalcPosition sets defaults before its check.
      TwinPositionU2 twinp = new TwinPositionU2(twin);
      twinp.DoCalcPosition(out position1, out position2, out Inverte1, out Inverte2);
    }

    private void DoCalcPosition(out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2) {
      // These defaults are returned as they are when IsCantoneira fails or no rotation case
      // applies.
      position1 = new TkPosition();
      position2 = new TkPosition();
      Inverte1 = false;
      Inverte2 = false;

      // precisa ser Cantonera
      double lx, ly;
      if (twin.IsCantoneira(out lx, out ly)) {
        // Only DeslocPlane and half the spacing feed this offset, not lx or ly: DeslocPlane 6 and
        // Distancia 10 give 11 on the Right, -11 on the Left and 6 in the Middle. Other plane
        // values leave 0.
        double pcLx = 0;
        switch (twin.Position.Plano) {
          case TkPosition.eTkVigaPlane.Middle: pcLx = twin.Position.DeslocPlane;                  break;
          case TkPosition.eTkVigaPlane.Right:  pcLx = twin.Position.DeslocPlane + twin.Distancia/2;  break;
          case TkPosition.eTkVigaPlane.Left:   pcLx = -twin.Position.DeslocPlane - twin.Distancia/2; break;
        }
        // Same rule for depth; the Front and Below cases are its only readers.
        double pcLy = 0;
        switch (twin.Position.Depth) {
          case TkPosition.eTkVigaDepth.Middle: pcLy = twin.Position.DeslocDepth;              break;
          case TkPosition.eTkVigaDepth.Front:  pcLy = twin.Position.DeslocDepth + twin.Distancia/2; break;
          case TkPosition.eTkVigaDepth.Behind: pcLy = -twin.Position.DeslocDepth - twin.Distancia/2; break;
        }

        switch (twin.Position.Rotacao) {
          // Position1 is fixed at Front/Left with -pcLx - Distancia/2, so with pcLx 11 and
          // Distancia 10 it gets -16, while position2 gets 11 - 5 = 6. Vertical geometry turns
          // position2 to Back on the Right, at the opposite depth side. Inverte2 is set.
          case TkPosition.eTkRotation.Top:
            // V1
            // |  
            // V  ---- 
            //    000  V2
            //    |
            position1.SetRotacao(TkPosition.eTkRotation.Front);
            position1.SetPlano(TkPosition.eTkVigaPlane.Left, -pcLx - twin.Distancia/2);
            position1.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            if (twin.Geometry.IsVertical()) { // 016
              position2.SetRotacao(TkPosition.eTkRotation.Back);
              position2.SetPlano(TkPosition.eTkVigaPlane.Right, pcLx - twin.Distancia/2);
              position2.SetDepthOposto(twin.Position.Depth, twin.Position.DeslocDepth);
            } else {  // 017
              position2.SetRotacao(TkPosition.eTkRotation.Front);
              position2.SetPlano(TkPosition.eTkVigaPlane.Left, pcLx - twin.Distancia/2);
              position2.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            }
            Inverte2 = true;
            break;

          // The reverse of Top: position2 is fixed at Back/Right and position1 depends on
          // verticality, becoming Front/Left on the opposite depth side when vertical; Inverte1 is
          // set.
          case TkPosition.eTkRotation.Back:
            // 000  V1      |---    |---    |---
            // |      OU     | OU    |  OU    |
            // V         V1  V       V2      ---      
            if (twin.Geometry.IsVertical()) { // 015
              position1.SetRotacao(TkPosition.eTkRotation.Front);
              position1.SetPlano(TkPosition.eTkVigaPlane.Left, -pcLx - twin.Distancia/2);
              position1.SetDepthOposto(twin.Position.Depth, twin.Position.DeslocDepth);
            } else {  // 012
              position1.SetRotacao(TkPosition.eTkRotation.Back);
              position1.SetPlano(TkPosition.eTkVigaPlane.Right, -pcLx - twin.Distancia/2);
              position1.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            }
            position2.SetRotacao(TkPosition.eTkRotation.Back);
            position2.SetPlano(TkPosition.eTkVigaPlane.Right, pcLx - twin.Distancia/2);
            position2.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            Inverte1 = true;
            break;

          // Depth offsets with the twin's own plane: position1 is Below/Behind at -pcLy -
          // Distancia/2 and position2 sits at pcLy - Distancia/2. When not vertical, position2
          // switches to Top, Front and the opposite plane side. Inverte2 is set.
          case TkPosition.eTkRotation.Front:
            position1.SetRotacao(TkPosition.eTkRotation.Below);
            position1.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
            position1.SetDepth(TkPosition.eTkVigaDepth.Behind,
                               -pcLy - twin.Distancia/2);
            if (twin.Geometry.IsVertical()) {
              position2.SetRotacao(TkPosition.eTkRotation.Below);
              position2.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
              position2.SetDepth(TkPosition.eTkVigaDepth.Behind,
                                pcLy - twin.Distancia/2);
            } else {
              position2.SetRotacao(TkPosition.eTkRotation.Top);
              position2.SetPlanoOposto(twin.Position.Plano, twin.Position.DeslocPlane);
              position2.SetDepth(TkPosition.eTkVigaDepth.Front,
                                 pcLy - twin.Distancia/2);
            }
            Inverte2 = true;
            break;

          // Position2 is fixed at Top/Front and position1 varies: Top/Front when vertical,
          // otherwise Below/Behind on the opposite plane side. Inverte1 is set.
          case TkPosition.eTkRotation.Below:
            //      V1
            //      |
            // V2   V ---- 
            // ---- 000  
            //      |
            if (twin.Geometry.IsVertical()) {
              position1.SetRotacao(TkPosition.eTkRotation.Top);
              position1.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
              position1.SetDepth(TkPosition.eTkVigaDepth.Front, -pcLy - twin.Distancia/2);
            } else {
              position1.SetRotacao(TkPosition.eTkRotation.Below);
              position1.SetPlanoOposto(twin.Position.Plano, twin.Position.DeslocPlane);
              position1.SetDepth(TkPosition.eTkVigaDepth.Behind, -pcLy - twin.Distancia/2);
            }
            position2.SetRotacao(TkPosition.eTkRotation.Top);
            position2.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
            position2.SetDepth(TkPosition.eTkVigaDepth.Front, pcLy - twin.Distancia/2);
            Inverte1 = true;
            break;
        }
      } else
        TsShowDialog.Message(cLanguage.GetString("TwinNoCant"));
    }
  }
}
