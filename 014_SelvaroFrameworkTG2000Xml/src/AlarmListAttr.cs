using System;
using System.Security.Cryptography;

using System.Xml;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary> 
    /// Attribute element
    /// </summary>
    /// <remarks>
    /// [형식] Operation,PriorityLevel,Index,LocationID,Address,Detect,AlarmCode,Year,Month,Day,Hour,Minute,Second,RecovYear,RecovMonth,RecovDay,RecovHour,RecovMinute,RecovSecond
    /// </remarks>
    public enum AlarmListAttr {
        /// <summary>
        /// 발생 / 회복 구분
        /// </summary>
        Operation = 0,
        /// <summary>
        /// 경보 표시 우선 순위
        /// </summary>
        PriorityLevel = 1,
        /// <summary>
        /// 경보 발생 시퀀스 번호
        /// </summary>
        Index = 2,
        /// <summary>
        /// 장애 위치 정보
        /// </summary>
        LocationID = 3,
        /// <summary>
        /// 장애 유발 어드레스
        /// </summary>
        Address = 4,
        /// <summary>
        /// 래더 모니터 상세 정보
        /// </summary>
        Detect = 5,
        /// <summary>
        /// 경보 종류
        /// </summary>
        AlarmCode = 6,
        /// <summary>
        /// 경보 발생 년
        /// </summary>
        Year = 7,
        /// <summary>
        /// 경보 발생 월
        /// </summary>
        Month = 8,
        /// <summary>
        /// 경보 발생 일
        /// </summary>
        Day = 9,
        /// <summary>
        /// 경보 발생 시
        /// </summary>
        Hour = 10,
        /// <summary>
        /// 경보 발생 분
        /// </summary>
        Minute = 11,
        /// <summary>
        /// 경보 발생 초
        /// </summary>
        Second = 12,
        /// <summary>
        /// 경보 회복 년
        /// </summary>
        RecovYear = 13,
        /// <summary>
        /// 경보 회복 월
        /// </summary>
        RecovMonth = 14,
        /// <summary>
        /// 경보 회복 일
        /// </summary>
        RecovDay = 15,
        /// <summary>
        /// 경보 회복 시
        /// </summary>
        RecovHour = 16,
        /// <summary>
        /// 경보 회복 분
        /// </summary>
        RecovMinute = 17,
        /// <summary>
        /// 경보 회복 초
        /// </summary>
        RecovSecond = 18,
        // A name 034 uses (it was written for another version of these messages); only the obsolete
        // GetStringRecords lists it, always empty.
        Alarm
    }
}
