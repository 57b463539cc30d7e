<?xml version="1.0" encoding="utf-8"?>
<!-- Conclusion of a DocumentReport as text: the report's name; for each load case, each section or
     subsection that holds a utilisation value (status 6) with that value and its result line
     (status 1, 2 or 3); then the failed verifications (status 2), or the no-failed message. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>

  <xsl:template match="/DocumentReport">
    <xsl:value-of select="Name"/>
    <xsl:text>&#10;</xsl:text>
    <xsl:for-each select="LoadCase">
      <xsl:text>&#10;</xsl:text>
      <xsl:value-of select="Name"/>
      <xsl:text>&#10;</xsl:text>
      <xsl:for-each select=".//*[(self::Section or self::SubSection) and Paragraph[@ParagraphStatus = 6]]">
        <xsl:value-of select="Name"/>
        <xsl:text>&#10;</xsl:text>
        <xsl:call-template name="line">
          <xsl:with-param name="label" select="/DocumentReport/m_sWorkRatioMsg"/>
          <xsl:with-param name="value" select="Paragraph[@ParagraphStatus = 6]/Text"/>
        </xsl:call-template>
        <xsl:call-template name="line">
          <xsl:with-param name="label" select="/DocumentReport/m_sStatusMsg"/>
          <xsl:with-param name="value" select="Paragraph[@ParagraphStatus = 1 or @ParagraphStatus = 2 or @ParagraphStatus = 3]/Text"/>
        </xsl:call-template>
      </xsl:for-each>
    </xsl:for-each>
    <xsl:text>&#10;</xsl:text>
    <xsl:variable name="failed" select="LoadCase//*[(self::Section or self::SubSection) and Paragraph[@ParagraphStatus = 2]]"/>
    <xsl:choose>
      <xsl:when test="$failed">
        <xsl:value-of select="m_sFailedVerifications"/>
        <xsl:text>&#10;</xsl:text>
        <xsl:for-each select="$failed">
          <xsl:value-of select="Name"/>
          <xsl:text>&#10;</xsl:text>
        </xsl:for-each>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="m_sNoFailedVerifications"/>
        <xsl:text>&#10;</xsl:text>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template name="line">
    <xsl:param name="label"/>
    <xsl:param name="value"/>
    <xsl:if test="string($label) != ''">
      <xsl:value-of select="$label"/>
      <xsl:text> </xsl:text>
    </xsl:if>
    <xsl:value-of select="$value"/>
    <xsl:text>&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
