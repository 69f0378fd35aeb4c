/*
 * Exposes batch-plot actions to COM clients. The interface has a fixed GUID and derives from
 * IUnknown. The class is registered under its ProgId with no generated class interface, so clients
 * reach its members only through the interface. Each member is implemented explicitly and forwards
 * to a static BatchPlot method; the class holds no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ValbeVikBatchPlot
{
    /// <summary>
    /// Compiled clients depend on this GUID and on the member order, which fixes the vtable of an
    /// IUnknown-based interface. Changing the GUID, or reordering or inserting members, breaks
    /// existing callers.
    /// </summary>
    [Guid("B6703D35-AD2F-4920-899C-88F57DBE562C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMyCustomLayerControlExtra
    {
        void create_new_background_worker();
        void check_blankett_at_all_plots();
        void open_selected_column_settings(string setting);
        void add_column_layout(string name);
        void delete_column_layout();
        Dictionary<string, List<string>> get_combobox_items();
        void toggle_sheetset_view();
    }


    /// <summary>
    /// Instances are created by COM through the ProgId or the class GUID. Every call goes straight
    /// to BatchPlot, so separate instances share the same static state.
    /// </summary>
    [Guid("0FF135B7-947F-4aeb-BE78-CC406339CEA7"), ClassInterface(ClassInterfaceType.None), ProgId("DLGCBATCHPLOT.EXTRAUI")]
    public class IMyCustomLayerControlExtraClass : IMyCustomLayerControlExtra
    {
        private IMyCustomLayerControlExtra IMyCustomLayerControlExtra
        {
            get
            {
                return this;
            }
        }
        void IMyCustomLayerControlExtra.create_new_background_worker() { BatchPlot.create_new_background_plot_worker(); }
        void IMyCustomLayerControlExtra.check_blankett_at_all_plots() { BatchPlot.check_every_layout(); }
        void IMyCustomLayerControlExtra.open_selected_column_settings(string setting) { BatchPlot.open_column_settings(setting); }
        void IMyCustomLayerControlExtra.add_column_layout(string name) { BatchPlot.addColumnLayout(name); }
        void IMyCustomLayerControlExtra.delete_column_layout() { BatchPlot.deleteAllLayoutsInGrid(); }
        Dictionary<string, List<string>> IMyCustomLayerControlExtra.get_combobox_items() { return BatchPlot.get_combobox_items(); }
        void IMyCustomLayerControlExtra.toggle_sheetset_view() { BatchPlot.toggle_sheetset_view(); }
    }
}
