/*
 * Computes the positions and Inverte1/Inverte2 flags of a TkBarraTwin's two members for this
 * class's layout. CalcPosition wraps DoCalcPosition, which goes on only if IsCantoneira holds. It
 * builds plane and depth offsets from DeslocPlane, DeslocDepth and half the spacing alone. It then
 * chooses each member's rotation, plane and depth from the twin's rotation and whether its
 * geometry is vertical. Unlike TwinPositionT2, the lx and ly returned by IsCantoneira enter no
 * value here.
 */
using System.Text;
using DorviNia;
using TkLanguages;

namespace TkClasses {
  class TwinPositionU1 : TwinPosition {
    private TwinPositionU1(TkBarraTwin twin) : base(twin) { }

    public static void CalcPosition(TkBarraTwin twin, 
            out TkPosition position1, out TkPosition position2,
            out bool Inverte1, out bool Inverte2) {
      // Outputs are assigned in every path, since DoCalcPosition initialises them first.
      TwinPositionU1 twinp = new TwinPositionU1(twin);
      twinp.DoCalcPosition(out position1, out position2, out Inverte1, out Inverte2);
    }

    private void DoCalcPosition(out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2) {
      // These defaults are kept when IsCantoneira fails or no rotation case matches: new
      // TkPosition objects and both flags false.
      position1 = new TkPosition();
      position2 = new TkPosition();
      Inverte1 = false;
      Inverte2 = false;

      // precisa ser Cantonera
      double lx, ly;
      if (twin.IsCantoneira(out lx, out ly)) {
        // Plane offset from DeslocPlane plus half the spacing, negated on the Left: DeslocPlane 10
        // and Distancia 8 give 14 on the Right, -14 on the Left and 10 in the Middle.
        double pcLx = 0;
        switch (twin.Position.Plano) {
          case TkPosition.eTkVigaPlane.Middle: pcLx = twin.Position.DeslocPlane;                  break;
          case TkPosition.eTkVigaPlane.Right:  pcLx = twin.Position.DeslocPlane + twin.Distancia/2;  break;
          case TkPosition.eTkVigaPlane.Left:   pcLx = -twin.Position.DeslocPlane - twin.Distancia/2; break;
        }
        // Depth offset built the same way from DeslocDepth; only the Front and Below cases read
        // it.
        double pcLy = 0;
        switch (twin.Position.Depth) {
          case TkPosition.eTkVigaDepth.Middle: pcLy = twin.Position.DeslocDepth;              break;
          case TkPosition.eTkVigaDepth.Front:  pcLy = twin.Position.DeslocDepth + twin.Distancia/2; break;
          case TkPosition.eTkVigaDepth.Behind: pcLy = -twin.Position.DeslocDepth - twin.Distancia/2; break;
        }

        switch (twin.Position.Rotacao) {
          // Offsets here subtract Distancia/2 where TwinPositionT2 adds it: with pcLx 14 and
          // Distancia 8, the non-vertical branch gives position1 -18 and position2 10. Vertical
          // geometry turns position1 to Below on the Left, at the opposite depth side. Inverte1 is
          // set.
          case TkPosition.eTkRotation.Top:
            if (twin.Geometry.IsVertical()) { // 011
              position1.SetRotacao(TkPosition.eTkRotation.Below);
              position1.SetPlano(TkPosition.eTkVigaPlane.Left, -pcLx - twin.Distancia/2);
              position1.SetDepthOposto(twin.Position.Depth, twin.Position.DeslocDepth);
            } else {
              position1.SetRotacao(TkPosition.eTkRotation.Top);
              position1.SetPlano(TkPosition.eTkVigaPlane.Right, -pcLx - twin.Distancia/2);
              position1.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            }
            position2.SetRotacao(TkPosition.eTkRotation.Top);
            position2.SetPlano(TkPosition.eTkVigaPlane.Right, pcLx - twin.Distancia/2);
            position2.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            Inverte1 = true;
            break;

          // Position1 is fixed at Below/Left and position2 depends on verticality; Inverte2 is
          // set.
          case TkPosition.eTkRotation.Back:
            position1.SetRotacao(TkPosition.eTkRotation.Below);
            position1.SetPlano(TkPosition.eTkVigaPlane.Left, -pcLx - twin.Distancia/2);
            position1.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            if (twin.Geometry.IsVertical()) { // 013
              position2.SetRotacao(TkPosition.eTkRotation.Top);
              position2.SetPlano(TkPosition.eTkVigaPlane.Right, pcLx - twin.Distancia/2);
              position2.SetDepthOposto(twin.Position.Depth, twin.Position.DeslocDepth);
            } else { // 010
              position2.SetRotacao(TkPosition.eTkRotation.Below);
              position2.SetPlano(TkPosition.eTkVigaPlane.Left, pcLx - twin.Distancia/2);
              position2.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            }
            Inverte2 = true;
            break;

          // Uses the depth offset with the twin's own plane: position1 goes Behind at -pcLy -
          // Distancia/2 and position2 at pcLy - Distancia/2. When not vertical, position2 moves to
          // the opposite plane side and to Front. Inverte2 is set.
          case TkPosition.eTkRotation.Front:
            position1.SetRotacao(TkPosition.eTkRotation.Back);
            position1.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
            position1.SetDepth(TkPosition.eTkVigaDepth.Behind, -pcLy - twin.Distancia/2);
            if (twin.Geometry.IsVertical()) {
              position2.SetRotacao(TkPosition.eTkRotation.Back);
              position2.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
              position2.SetDepth(TkPosition.eTkVigaDepth.Behind, pcLy - twin.Distancia/2);
            }
            else {
              position2.SetRotacao(TkPosition.eTkRotation.Front);
              position2.SetPlanoOposto(twin.Position.Plano, twin.Position.DeslocPlane);
              position2.SetDepth(TkPosition.eTkVigaDepth.Front, pcLy - twin.Distancia/2);
            }
            Inverte2 = true;
            break;

          // Position2 is fixed at Front with the twin's plane, and position1 depends on
          // verticality, taking SetPlanoOposto and Behind when not vertical; Inverte1 is set.
          case TkPosition.eTkRotation.Below:         
            if (twin.Geometry.IsVertical()) { // 011
              // V1
              // |   
              // V   ----           ---- 
              //     000      OU    000  V3
              //     |
              position1.SetRotacao(TkPosition.eTkRotation.Front);
              position1.SetPlano(twin.Position.Plano, twin.Position.DeslocPlane);
              position1.SetDepth(TkPosition.eTkVigaDepth.Front, -pcLy - twin.Distancia/2);
            } else { // 010
              // V2
              // ____
              //      000    OU    ---- V1
              //      |           000
              position1.SetRotacao(TkPosition.eTkRotation.Back);
              position1.SetPlanoOposto(twin.Position.Plano, twin.Position.DeslocPlane);
              position1.SetDepth(TkPosition.eTkVigaDepth.Behind, -pcLy - twin.Distancia/2);
            }
            position2.SetRotacao(TkPosition.eTkRotation.Front);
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
