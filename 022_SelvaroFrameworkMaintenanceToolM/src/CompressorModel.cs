/*
 * Picks a compressor model from the codes of a unit attribute. Only attribute codes 131 and 155
 * are recognised; each needs KisyuCode 169 and FactoryPlaceCode 2, and TypeCode then chooses HNS68
 * (209 under 131, 216 under 155) or HNB83 (123 under 131, 125 under 155).
 */
using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 圧縮機機種データ Model
    /// </summary>
    public class CompressorModel : EnumModel<eCompressorModel>
    {
        /// <summary>
        /// Identificationで取得された機種属性から当該圧縮機機種を取得
        /// </summary>
        /// <param name="unitAttr">Identify取得データから作成した機種属性</param>
        /// <param name="model">機種データ[OUT]</param>
        public bool GetCompressorModel(UnitAttribute unitAttr, out eCompressorModel model)
        {
            eCompressorModel? result = null;
            var attr = unitAttr;

            switch (unitAttr.AttributeCode)
            {
                case 131:
                    if (attr.KisyuCode == 169 && attr.FactoryPlaceCode == 2 && attr.TypeCode == 209)
                        result = eCompressorModel.HNS68;
                    else if (attr.KisyuCode == 169 && attr.FactoryPlaceCode == 2 && attr.TypeCode == 123)
                        result = eCompressorModel.HNB83;
                    break;
                case 155:
                    if (attr.KisyuCode == 169 && attr.FactoryPlaceCode == 2 && attr.TypeCode == 216)
                        result = eCompressorModel.HNS68;
                    else if (attr.KisyuCode == 169 && attr.FactoryPlaceCode == 2 && attr.TypeCode == 125)
                        result = eCompressorModel.HNB83;
                    break;
            }

            // With no match the out value is the enum's zero value and false is returned, so
            // callers must check the result before using model.
            model = (result ?? default(eCompressorModel));
            return result != null;
        }
    }
}
