<?xml version="1.0" encoding="utf-8"?>
<!-- A whole DocumentReport as text, in document order, a line each: name, subtitle, descriptions
     with their paragraphs, subsections and tables (a row a line, cells separated by tabs), then the
     load cases with their chapters, sections, subsections and paragraphs. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>

  <xsl:template match="*">
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="Name | SubTitle | Text">
    <xsl:value-of select="."/>
    <xsl:text>&#10;</xsl:text>
  </xsl:template>

  <xsl:template match="Row">
    <xsl:for-each select="Column">
      <xsl:if test="position() &gt; 1">
        <xsl:text>&#9;</xsl:text>
      </xsl:if>
      <xsl:value-of select="Text"/>
    </xsl:for-each>
    <xsl:text>&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
